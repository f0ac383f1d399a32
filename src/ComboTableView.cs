/*
 * Fills the row to four prefab-made slots on Awake, spaced gap apart along x, and returns them by
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of four slots made from the slot prefab.
/// </summary>
public class ComboTableView : MonoBehaviour
{
	public ComboItemView itemPrefab;
	public float gap = 60f;

	public List<ComboItemView> items = new List<ComboItemView>();

	void Awake()
	{
		// Counting starts at the slots already listed, so with two set, two more are made at x = 2
		// * gap and 3 * gap.
		for (int i = items.Count; i < 4; i++)
		{
			ComboItemView item = Instantiate(itemPrefab) as ComboItemView;
			item.transform.parent = transform;
			item.transform.localPosition = new Vector3(i * gap, 0, 0);
			item.transform.localScale = Vector3.one;
			items.Add(item);
		}
	}

	public ComboItemView GetItem(int index)
	{
		return items[index];
	}
}
