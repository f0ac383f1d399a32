// UI kit stand-in (NGUI): lays out its children in cells of a fixed size, maxPerLine to a line (0: one line).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;
    public bool sorted;
    public bool hideInactive = true;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow) Reposition();
    }

    /// <summary>
    /// NGUI's Reposition also updates the scroll bars of an enclosing draggable panel; this stub
    /// only moves children.
    /// </summary>
    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform)
        {
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
