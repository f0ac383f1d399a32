using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The VIP screen's intro tab: the rules row, the benefits row and one row per VIP level of the game
/// data's benefit table; the selected row's description shows beside the list.
/// </summary>
public class VIPSwitchTabItem_Intro : MonoBehaviour
{
	public VIPIntroItem ItemPrefab;
	public UITable ItemTable;
	public UIDraggablePanel DragPanel;
	public UILabel Description;

	private const float SCROLL_TIME = 2f;

	private List<VIPIntroItem> items = new List<VIPIntroItem>();

	public void SetContent(VIPIntroVO intros)
	{
		foreach (VIPIntroItem item in items)
		{
			Destroy(item.gameObject);
		}
		items.Clear();
		string[][] levels = GDSProxy.Instance.gdsVO.VIPBenefitsConfig;
		int maxLV = levels == null ? 0 : levels.Length;
		AddItem(0);
		AddItem(-1);
		for (int lv = 1; lv <= maxLV; lv++)
		{
			AddItem(lv);
		}
		ItemTable.repositionNow = true;
		DragPanel.ResetPosition();
		items[0].OnSelected(true);
	}

	private void AddItem(int lv)
	{
		VIPIntroItem item = Instantiate(ItemPrefab) as VIPIntroItem;
		item.transform.parent = ItemTable.transform;
		item.transform.localPosition = Vector3.zero;
		item.transform.localScale = Vector3.one;
		item.SetContent(this, lv);
		items.Add(item);
	}

	public void OnSelectItem(VIPIntroItem selected)
	{
		foreach (VIPIntroItem item in items)
		{
			if (item != selected)
			{
				item.OnSelected(false);
			}
		}
		Description.text = selected.Description;
	}

	/// <summary>
	/// Selects the level above the player's, or the top level once it is reached.
	/// </summary>
	public void SelectNextItem()
	{
		PlayerInfo playerInfo = PlayerInfoProxy.GetPlayerInfo();
		VIPIntroItem next = null;
		foreach (VIPIntroItem item in items)
		{
			if (item.ItemType == VIPIntroItem.EItemType.Type_LVItem && (next == null || item.VIPLV <= playerInfo.VIPLV + 1))
			{
				next = item;
			}
		}
		if (next != null)
		{
			next.OnSelected(true);
		}
	}

	/// <summary>
	/// Scrolls the list from top to bottom for the tutorial.
	/// </summary>
	public void startScroll()
	{
		StartCoroutine(Scroll());
	}

	private IEnumerator Scroll()
	{
		for (float t = 0f; t < 1f; t += Time.deltaTime / SCROLL_TIME)
		{
			DragPanel.SetDragAmount(0f, t, false);
			yield return null;
		}
		DragPanel.SetDragAmount(0f, 1f, false);
	}
}
