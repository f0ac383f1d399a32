// UI kit stand-in (NGUI): lays out its children by their measured widget bounds, columns to a row (0: one row), each cell padded on all sides.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NGUI's UITable also has keepWithinPanel, which clamps the table into its clipping panel and
/// updates its scroll bars; this stub has neither.
/// </summary>
public class UITable : MonoBehaviour
{
    public enum Direction
    {
        Down,
        Up,
    }

    public delegate void OnReposition();

    public int columns = 1;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;
    public OnReposition onReposition;

    /// <summary>The children that the table lays out, in order: by name when sorted, without the inactive ones when hideInactive.</summary>
    public List<Transform> children
    {
        get
        {
            List<Transform> list = new List<Transform>();
            foreach (Transform t in transform)
            {
                if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
            }
            if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
            return list;
        }
    }

    void Start()
    {
        Reposition();
    }

    void LateUpdate()
    {
        if (repositionNow) Reposition();
    }

    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = children;
        int perRow = columns > 0 ? columns : Mathf.Max(1, list.Count);
        int rows = (list.Count + perRow - 1) / perRow;
        Bounds[] cells = new Bounds[list.Count];
        float[] widths = new float[perRow];
        float[] heights = new float[rows];
        for (int i = 0; i < list.Count; i++)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
            Vector3 s = list[i].localScale;
            b.SetMinMax(Vector3.Scale(b.min, s), Vector3.Scale(b.max, s));
            cells[i] = b;
            widths[i % perRow] = Mathf.Max(widths[i % perRow], b.size.x);
            heights[i / perRow] = Mathf.Max(heights[i / perRow], b.size.y);
        }
        float x = 0f, y = 0f;
        for (int i = 0; i < list.Count; i++)
        {
            int col = i % perRow;
            if (col == 0 && i > 0)
            {
                x = 0f;
                y += heights[i / perRow - 1] + padding.y * 2f;
            }
            Bounds b = cells[i];
            Vector3 pos = list[i].localPosition;
            pos.x = x + padding.x - b.min.x;
            pos.y = direction == Direction.Down ? -(y + padding.y) - b.max.y : y + padding.y - b.min.y;
            list[i].localPosition = pos;
            x += widths[col] + padding.x * 2f;
        }
        if (onReposition != null) onReposition();
    }
}
