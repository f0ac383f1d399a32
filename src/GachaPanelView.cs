/*
 * Builds and refreshes the summon list screen. On wake it creates the deck status widget, one
 * banner card and a hidden reward dialog, and it wires three optional info buttons to confirmation
 * pop-ups. SetContent fills a pooled list of item views from a GachaListVO: it reuses views made
 * by earlier calls, hides leftovers, shows the banner only when one is supplied and can scroll so
 * a focused entry is in view. Item clicks go straight to listItemClickHandler, which the owner
 * must set first, and other actions are sent as notifications through ApplicationFacade.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using PrivetorUtilities;

public class GachaPanelView : MonoBehaviour 
{
	public GachaItemView gachaItemPrefab;
	
	public GachaAdCard gachaAdPrefab;
	/// <summary>
	/// Banner card created in Awake under itemTable. SetContent toggles it and names it "0000", so
	/// its name comes before the item views' names, which start at "0005".
	/// </summary>
	public GachaAdCard gachaAd;
	public Transform gachas;

	/// <summary>
	/// ItemClickHandler passes the clicked item's data here without a null check, so this must be
	/// assigned before any item can be clicked.
	/// </summary>
	public GachaItemView.OnGachaClick listItemClickHandler;
	public UILabel fpCount;
	public UILabel ticketsCount;
	public UITable itemTable;
	public GameObject go_deckStatusRoot;
	public DeckStatus deckStatusPrefab;
	private DeckStatus deckStatus;

	public UIDraggablePanel dragPanel;
	public GachaRecentView gachaRecentView;
	public TierGachaRewardDialog tierGachaRewardDialogPrefab;
	private TierGachaRewardDialog tierGachaRewardDialog;

	/// <summary>
	/// Handed to each item view only when that view is first created, so changing it later does not
	/// reach views already in gachaItemList.
	/// </summary>
	public System.Action extraBonusCardClickCallBack;


	/// <summary>
	/// Awake runs before OnEnable, which depends on deckStatus already existing.
	/// </summary>
	void Awake()
	{
		//create deck state
		deckStatus = Instantiate(deckStatusPrefab) as DeckStatus;
		deckStatus.transform.parent = go_deckStatusRoot.transform;
		deckStatus.transform.localScale = Vector3.one;
		deckStatus.transform.localPosition = Vector3.zero;

		gachaAd = Instantiate(gachaAdPrefab) as GachaAdCard;
		gachaAd.transform.parent = itemTable.gameObject.transform;
		gachaAd.transform.localPosition = new Vector3(0f, 0f, 0f);
		gachaAd.transform.localScale = new Vector3(1f, 1f, 1f);

		//create tier gacha reward dialog
		tierGachaRewardDialog = Instantiate(tierGachaRewardDialogPrefab) as TierGachaRewardDialog;
		tierGachaRewardDialog.transform.parent = gachas.gameObject.transform;
		tierGachaRewardDialog.transform.localScale = Vector3.one;
		// Stays hidden until showExtraRewards opens it.
		tierGachaRewardDialog.gameObject.SetActive(false);

		// Each info button is optional. A null reference leaves that button unwired.
		if(clicked1 != null)
		{
			UIEventListener.Get(clicked1).onClick = OnClick1;
		}
		if(clicked2 != null)
		{
			UIEventListener.Get(clicked2).onClick = OnClick2;
		}
		if(clicked3 != null)
		{
			UIEventListener.Get(clicked3).onClick = OnClick3;
		}
	}

	/// <summary>
	/// Runs each time the panel is shown: it refreshes the deck count and VIP icon, lays out the
	/// table again and closes the recent-results view.
	/// </summary>
	void OnEnable()
	{
		deckStatus.UpdateCardNum();
		deckStatus.UpdataVIPIcon();
		if(itemTable != null){
			itemTable.Reposition();
		}
		gachaRecentView.gameObject.SetActive(false);
	}

	/// <summary>
	/// showExtraRewards the specified rewards.
	/// </summary>
	/// <param name="rewards">Rewards.</param>
	public void showExtraRewards(QuestRewardNewVO[] rewards,System.Action callback = null)
	{
		Debug.Log("showExtraRewards");
		tierGachaRewardDialog.setRewards(rewards, -1, -1);
		// A null callback is stored as is.
		tierGachaRewardDialog.closeCallback = callback;
		tierGachaRewardDialog.show(true);
		tierGachaRewardDialog.GetComponent<ScreenAdapter>().ReAdjust();		
	}
	
	/// <summary>
	/// Pool of item views, where index i holds the view for vo.gacha[i]. The pool only grows, and
	/// entries beyond the current item count are deactivated rather than destroyed.
	/// </summary>
	List<GachaItemView> gachaItemList = new List<GachaItemView>();


	/// <summary>
	/// vo.playerInfo and the ItemProxy must be available. A null vo.gacha hides every pooled view.
	/// </summary>
	public void SetContent(GachaListVO vo, bool resetPosition = true)
	{
		float adHeight = 0f;
		int focusIndex = -1;

		if(vo.gacha != null)
		{
			// The first entry that matches either "ProcessGacha_" plus its tierId or "Gacha_" plus
			// its gachaId wins. For example, "Gacha_12" selects the entry whose gachaId is 12.
			// With no match focusIndex stays -1, and no focus scrolling happens.
			for(int i = 0; i < vo.gacha.Length; i++)
			{
				if("ProcessGacha_" + vo.gacha[i].tierId == vo.focusGachaId)
				{
					focusIndex = i;
					break;
				}
				else if("Gacha_" + vo.gacha[i].gachaId == vo.focusGachaId)
				{
					focusIndex = i;
					break;
				}
			}
		}

		// Only the first banner is shown, and 164 is the vertical space it adds above the items.
		if(vo.banner != null && vo.banner.Length > 0)
		{
			gachaAd.gameObject.SetActive(true);
			gachaAd.gameObject.transform.parent = itemTable.gameObject.transform;
			gachaAd.gameObject.name = "0000";
			gachaAd.SetAdContent(vo.banner[0]);
			adHeight = 164f;
		}
		else
		{
			gachaAd.gameObject.SetActive(false);
			adHeight = 0f;
		}

		if(resetPosition)
		{
			// Moves the table by adHeight plus 440 for each entry before the focused one. With a
			// banner and focusIndex 2, y = 164 + 2 * 440 = 1044.
			dragPanel.ResetPosition();

			//position alignment
			if(focusIndex != -1)
				itemTable.gameObject.transform.localPosition = new Vector3(itemTable.gameObject.transform.localPosition.x,
			                                                          adHeight+focusIndex*440,
			                                                          itemTable.gameObject.transform.localPosition.z);
		
		}
		int totalGachaItem = 0;
		totalGachaItem =  vo.gacha != null ? vo.gacha.Length : 0;

		int index = 0;
		
		for(index = 0; index < totalGachaItem; index++)
		{
			GachaItemView gachaItem = null;
			// Reuse a pooled view when one exists. Otherwise create a new one, parent it to the
			// table and wire it.
			if(index < gachaItemList.Count){
				gachaItem = gachaItemList[index];
			}else{
				gachaItem = Instantiate(gachaItemPrefab) as GachaItemView;
				gachaItemList.Add(gachaItem);
				gachaItem.transform.parent = itemTable.gameObject.transform;
				// Zero-padded from index + 5: index 0 gives "0005" and index 12 gives "0017",
				// which follow the banner's "0000" as text.
				gachaItem.gameObject.name = (index+5).ToString("D4");
				gachaItem.transform.localPosition = new Vector3(0f, 0f, 0f);
				gachaItem.transform.localScale = new Vector3(1f, 1f, 1f);

				// Handlers are set only at creation, and reused views keep them.
				gachaItem.clickHandler = ItemClickHandler;
				gachaItem.setDoNotResetPositionAction(extraBonusCardClickCallBack);
			}


			GachaItemVO gvo = vo.gacha[index];
			gachaItem.gameObject.SetActive(true);
			gachaItem.SetContent(gvo);
		}
		
		// index now equals totalGachaItem, so every pooled view past it is hidden. For example,
		// with 6 pooled views and 4 items, views 4 and 5 are hidden.
		while(index < gachaItemList.Count)
		{
			gachaItemList[index++].gameObject.SetActive(false);
		}

		fpCount.text = vo.playerInfo.friendPoint.ToString();
		
		ItemProxy ip = ApplicationFacade.Instance.RetrieveProxy("ItemProxy") as ItemProxy;
		
		ItemVO tickets = ip.FindItem((int)ItemID.SUMMON_GEM);
		
		// Shows the player's SUMMON_GEM item count, or "0" when the item is absent.
		string ticketCountStr = (tickets == null) ? "0" : tickets.itemCount.ToString();
		ticketsCount.text = ticketCountStr;

		if(resetPosition)
		{
			// Resets again after the items are filled, then moves the drag panel by the same focus
			// offset computed above.
			dragPanel.ResetPosition();

			//position alignment
			if(focusIndex != -1)
				dragPanel.MoveRelative(new Vector3(0f, adHeight+focusIndex*440,
		                                          0f));

		}

		// Final layout pass after views have been activated and deactivated.
		itemTable.Reposition();
	}

	void repostionAd()
	{
		Vector3 pos = gachaAd.transform.localPosition;
		gachaAd.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
	}

	/// <summary>
	/// Returns the first pooled item's button for the key "fte_hint_gacha_button". Any other key,
	/// or an empty pool, gives null.
	/// </summary>
	public GameObject pingFTEObjext(string pingStr)
	{
		if(pingStr == "fte_hint_gacha_button")
		{
			if(gachaItemList.Count > 0)
			{
				return gachaItemList[0].button;
			}
		}
		
		return null;
	}
	
	private void ItemClickHandler(GachaItemVO gacha)
	{
		listItemClickHandler(gacha);
	}
	
	public void OnHomeClick()
	{
		ApplicationFacade.Instance.SendNotification("menu_option_go_home");
	}

	/// <summary>
	/// Optional buttons that Awake wires to OnClick1, OnClick2 and OnClick3 in that order.
	/// </summary>
	public GameObject clicked1;
	public GameObject clicked2;
	public GameObject clicked3;

	/// <summary>
	/// Each handler sends "showConfirmation" with a localized message and only an OK button.
	/// </summary>
	public void OnClick1(GameObject obj)
	{
		ConfirmationVO vo = new ConfirmationVO(DataStr.getString("chrome.charm.confirmation"),string.Empty,
		                                       ConfirmationVO.BUTTON_OK);
		ApplicationFacade.Instance.SendNotification("showConfirmation", vo);
	}
	public void OnClick2(GameObject obj)
	{
		ConfirmationVO vo = new ConfirmationVO(DataStr.getString("chrome.rune.confirmation"),string.Empty,
		                                       ConfirmationVO.BUTTON_OK);
		ApplicationFacade.Instance.SendNotification("showConfirmation", vo);
	}
	public void OnClick3(GameObject obj)
	{
		StringBuilder msg = new StringBuilder();
		msg.Append(DataStr.getString("chrome.card.confirmation"));

		// The VIP deck-size line is appended only while the VIP feature is on and both proxies exist.
		if(ApplicationVO.IsFeatureOn(ApplicationVO.FEATURE_VIP))
		{
			//Add the description of vip more deck count here.
			if(	PlayerInfoProxy.Instance() != null
				 && GDSProxy.Instance != null)
			{
				msg.Append("\n");
				// The extra text depends on the player's VIPLV.
				msg.Append(GDSProxy.Instance.GetVIPMoreDeckString(PlayerInfoProxy.GetPlayerInfo().VIPLV));
			}
		}
		// Unlike OnClick1 and OnClick2, this uses the four-argument constructor with two empty
		// strings.
		ConfirmationVO vo = new ConfirmationVO(msg.ToString(), string.Empty, string.Empty,
		                                       ConfirmationVO.BUTTON_OK);

		ApplicationFacade.Instance.SendNotification("showConfirmation", vo);
	}
}
