using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The item shop: a row (ShopItem) for each item, in a grid.
/// </summary>
public class ShopView : MonoBehaviour
{
	public ShopItem itemPrefab;
	public UIGrid grid;

	private List<ShopItem> rows = new List<ShopItem>();

	public void SetContent(ItemVO[] items)
	{
		for (int i = 0; i < items.Length; i++)
		{
			if (i == rows.Count)
			{
				ShopItem row = Instantiate(itemPrefab) as ShopItem;
				row.transform.parent = grid.transform;
				row.transform.localScale = Vector3.one;
				rows.Add(row);
			}
			rows[i].gameObject.SetActive(true);
			rows[i].SetContent(items[i]);
		}
		for (int i = items.Length; i < rows.Count; i++)
		{
			rows[i].gameObject.SetActive(false);
		}
		grid.Reposition();
	}

	/// <summary>
	/// Shows each row's item again, with the count it now holds.
	/// </summary>
	public void Refresh()
	{
		foreach (ShopItem row in rows)
		{
			row.SetContent(row.item);
		}
	}
}
