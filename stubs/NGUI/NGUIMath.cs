// UI kit stand-in (NGUI): measures widgets.
using UnityEngine;

public static class NGUIMath
{
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        return CalculateRelativeWidgetBounds(trans, trans);
    }

    /// <summary>The bounds, in root's space, of the rectangles of the active widgets under child; zero-sized at the origin when there are none.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
    {
        UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
        Matrix4x4 toRoot = root.worldToLocalMatrix;
        bool first = true;
        Bounds b = new Bounds(Vector3.zero, Vector3.zero);
        foreach (UIWidget w in widgets)
        {
            Vector2 size = w.relativeSize;
            Vector2 off = w.pivotOffset;
            Matrix4x4 m = toRoot * w.cachedTransform.localToWorldMatrix;
            for (int i = 0; i < 4; i++)
            {
                float x = (off.x + (i & 1)) * size.x;
                float y = (off.y - (i >> 1)) * size.y;
                Vector3 v = m.MultiplyPoint3x4(new Vector3(x, y, 0f));
                if (first)
                {
                    b = new Bounds(v, Vector3.zero);
                    first = false;
                }
                else
                {
                    b.Encapsulate(v);
                }
            }
        }
        return b;
    }
}
