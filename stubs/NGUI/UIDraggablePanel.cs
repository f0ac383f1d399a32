// UI kit stand-in (NGUI): scrolls the content of its clipping panel: the panel moves by an amount and its clip area moves back by it, so the content shifts inside the clip.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();

    /// <summary>The axes it scrolls along (0: fixed); the game's lists scroll vertically.</summary>
    public Vector3 scale = new Vector3(0f, 1f, 0f);
    public Vector2 relativePositionOnReset = Vector2.zero;
    public OnDragFinished onDragFinished;

    UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        Vector4 clip = panel.clipRange;
        clip.x -= relative.x;
        clip.y -= relative.y;
        panel.clipRange = clip;
    }

    /// <summary>Scrolls so the clip area shows the content at x (0 left .. 1 right) and y (0 top .. 1 bottom).</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
        if (b.size.x == 0f && b.size.y == 0f) return;
        Vector4 clip = panel.clipRange;
        float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
        float cx = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
        float cy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
        MoveRelative(new Vector3(scale.x != 0f ? clip.x - cx : 0f, scale.y != 0f ? clip.y - cy : 0f, 0f));
    }

    public void ResetPosition()
    {
        SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, false);
    }

    public void DisableSpring()
    {
    }
}
