using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A horizontal row of items one cell apart. Dragging an item slides the row, releasing it settles
/// the nearest item in the centre; that item has the focus, and focusCallback hears each change.
/// </summary>
public class HScrollListFocus : MonoBehaviour
{
	public delegate void FocusCallback(GameObject go);

	public FocusCallback focusCallback;
	public float cellWidth = 400f;
	public bool repositionNow;

	private List<GameObject> items = new List<GameObject>();
	private GameObject focus;
	private float offset;

	public void AddItem(GameObject go)
	{
		go.transform.parent = transform;
		go.transform.localScale = Vector3.one;
		items.Add(go);
		UIEventListener listener = UIEventListener.Get(go);
		listener.onDrag = OnItemDrag;
		listener.onPress = OnItemPress;
	}

	public void RemoveAll()
	{
		foreach (GameObject go in items)
		{
			Destroy(go);
		}
		items.Clear();
	}

	public void ResetFocus()
	{
		focus = null;
		offset = 0f;
	}

	void OnItemDrag(GameObject go, Vector2 delta)
	{
		offset = Mathf.Clamp(offset + delta.x, -cellWidth * (items.Count - 1), 0f);
		repositionNow = true;
	}

	void OnItemPress(GameObject go, bool pressed)
	{
		if (!pressed)
		{
			offset = -cellWidth * Mathf.RoundToInt(-offset / cellWidth);
			repositionNow = true;
		}
	}

	void Update()
	{
		if (!repositionNow)
		{
			return;
		}
		repositionNow = false;
		for (int i = 0; i < items.Count; i++)
		{
			items[i].transform.localPosition = new Vector3(offset + i * cellWidth, 0f, items[i].transform.localPosition.z);
		}
		if (items.Count > 0)
		{
			GameObject nearest = items[Mathf.Clamp(Mathf.RoundToInt(-offset / cellWidth), 0, items.Count - 1)];
			if (nearest != focus)
			{
				focus = nearest;
				if (focusCallback != null)
				{
					focusCallback(nearest);
				}
			}
		}
	}
}
