using System.Collections.Generic;
using UnityEngine;
using PrivetorUtilities;

/// <summary>
/// The weekly gift: the rewards of the pack for the player's VIP level, a claim button and a
/// countdown to the next week.
/// </summary>
public class VIPWeeklyGift : MonoBehaviour
{
	public UIImageButton ClaimTrigger;
	public UILabel EndTime;
	public DownCounting CountdownObj;
	public UIGrid ItemGrid;
	public ItemObj ItemPrefab;
	public Card CardPrefab;

	private VIPGiftPackData pack;
	private List<GameObject> giftItems = new List<GameObject>();

	void Start()
	{
		UIEventListener.Get(ClaimTrigger.gameObject).onClick = new UIEventListener.VoidDelegate(OnClaimClicked);
		CountdownObj.updateHandler += OnTimerCountdown;
	}

	private void OnTimerCountdown(object obj, SimpleEventArgs evt)
	{
		// Adding 59 s rounds the display up to the next minute.
		Utils.SetLabel(EndTime, Utils.FormatDowncount(CountdownObj.timeSecs + 59, false));
	}

	/// <summary>
	/// Claiming needs an unclaimed pack for the player's level and an active membership.
	/// </summary>
	public void SetContent(VIPGiftPacksData weeklyGift)
	{
		foreach (GameObject item in giftItems)
		{
			Destroy(item);
		}
		giftItems.Clear();
		PlayerInfo playerInfo = PlayerInfoProxy.GetPlayerInfo();
		pack = null;
		if (weeklyGift.Packs != null && playerInfo != null)
		{
			pack = System.Array.Find(weeklyGift.Packs, p => p.LV == playerInfo.VIPLV);
		}
		if (pack != null && pack.Items != null)
		{
			foreach (QuestRewardNewVO reward in pack.Items)
			{
				GameObject go;
				if (reward.card != null)
				{
					Card card = Instantiate(CardPrefab) as Card;
					card.SetContent(reward.card, null, false, false);
					go = card.gameObject;
				}
				else
				{
					ItemObj itemObj = Instantiate(ItemPrefab) as ItemObj;
					reward.extra.fixData();
					itemObj.SetContent(reward.extra);
					go = itemObj.gameObject;
				}
				go.transform.parent = ItemGrid.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				giftItems.Add(go);
			}
		}
		ItemGrid.repositionNow = true;
		ClaimTrigger.isEnabled = pack != null && !pack.bClaimed && playerInfo.VIPLV > 0 && playerInfo.VIPLeftSecs > 0;
		Utils.SetLabel(EndTime, Utils.ts2DHM(weeklyGift.LeftTimeInSecs));
		CountdownObj.timeSecs = weeklyGift.LeftTimeInSecs;
	}

	private void OnClaimClicked(GameObject obj)
	{
		VIPProxy vipProxy = ApplicationFacade.Instance.RetrieveProxy("VIPProxy") as VIPProxy;
		vipProxy.ClaimVIPWeeklyGifts();
		// Disabled at once so a second tap cannot send a second claim before the reply.
		ClaimTrigger.isEnabled = false;
		SoundHelper.PlaySFX("SFX/VIP/Claim", SoundCategory.UI);
	}

	public void OnClaimed()
	{
		if (pack != null)
		{
			pack.bClaimed = true;
		}
		ClaimTrigger.isEnabled = false;
	}
}
