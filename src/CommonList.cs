using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of rows made from the row prefab, one per element, laid out by the table.
/// </summary>
public class CommonList : MonoBehaviour
{
	public CommonListItem itemPrefab;
	public UITable table;

	private List<CommonListItem> rows = new List<CommonListItem>();

	public void SetContent(object list)
	{
		SetContent(list, 1f);
	}

	public void SetContent(object list, float factor)
	{
		IList data = list as IList;
		int count = data == null ? 0 : data.Count;
		for (int i = rows.Count; i < count; i++)
		{
			CommonListItem row = Instantiate(itemPrefab) as CommonListItem;
			row.transform.parent = table.transform;
			row.transform.localPosition = Vector3.zero;
			row.transform.localScale = Vector3.one;
			rows.Add(row);
		}
		for (int i = 0; i < rows.Count; i++)
		{
			rows[i].gameObject.SetActive(i < count);
			if (i < count)
			{
				rows[i].factor = factor;
				rows[i].SetContent(data[i]);
			}
		}
		Reposition();
	}

	/// <summary>
	/// Lays the rows out again at the end of the frame; rows send it upwards when their size changes.
	/// </summary>
	public void Reposition()
	{
		table.repositionNow = true;
	}
}
