using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The list of VIP packs, one row each.
/// </summary>
public class VIPPacksContent : MonoBehaviour
{
	public VIPPackItem ItemPrefab;
	public UIGrid Grid;

	private List<VIPPackItem> rows = new List<VIPPackItem>();

	public void SetContent(ItemVO[] packs)
	{
		foreach (VIPPackItem row in rows)
		{
			Destroy(row.gameObject);
		}
		rows.Clear();
		if (packs == null)
		{
			return;
		}
		foreach (ItemVO pack in packs)
		{
			VIPPackItem row = Instantiate(ItemPrefab) as VIPPackItem;
			row.transform.parent = Grid.transform;
			row.transform.localPosition = Vector3.zero;
			row.transform.localScale = Vector3.one;
			row.SetContent(pack);
			rows.Add(row);
		}
		Grid.repositionNow = true;
	}

	/// <summary>
	/// After a VIP item is used the packs are asked for again, as what the player holds has changed.
	/// </summary>
	public void OnUsePack()
	{
		VIPProxy vipProxy = ApplicationFacade.Instance.RetrieveProxy("VIPProxy") as VIPProxy;
		vipProxy.GetVIPPacksList();
	}
}
