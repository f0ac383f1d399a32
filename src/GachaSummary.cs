/*
 * Shows the cards from one summon result in a horizontal focus list, with the focused card's name,
 * stats and rarity in labels and a highlight sprite on it. SetViewContent rebuilds the list and
 * gives each card a hidden highlight child. Focus changes from the list call OnFocusCard, which
 * moves the highlight and records focusData. The VIP retry button sends the focused card out, and
 * replaceCard later swaps the result into that card. Retry panel visibility comes from GachaProxy
 * flags, the FTE stage and remaining VIP time.
 */
using UnityEngine;
using PrivetorUtilities;

public class GachaSummary : MonoBehaviour 
{
	public Card cardPrefab;
	public HScrollListFocus cardList;
	public UILabel cardName;
	public UILabel cardHP;
	public UILabel cardATK;
	public UILabel cardCost;
	public UILabel cardRarity;
	public UILabel topMsg;
	
	public GameObject button;

	public GameObject vipRetryPanel;
	public UIImageButton vipRetryButton;
	public UILabel vipRetryCount;
	public UISprite retrySprite;
	/// <summary>
	/// Data of the focused card, used by the detail and retry buttons. It is null until a card has
	/// been focused.
	/// </summary>
	private DeckItemVO focusData;
	private Card focusCard;

	public void Awake()
	{	
		UIEventListener.Get( button ).onClick = ShowCardDetail;
		UIEventListener.Get(vipRetryButton.gameObject).onClick = vipRetry;
		
		cardList.focusCallback = OnFocusCard;
	}
	
	private void vipRetry(GameObject g)
	{
		ApplicationFacade.Instance.SendNotification("gachaVipRetry",focusData);
	}
	
	/// <summary>
	/// Clears the multi-summary flag before leaving, so later summaries start without it.
	/// </summary>
	public void OnHomeClick()
	{
		GachaProxy gp = ApplicationFacade.Instance.RetrieveProxy("GachaProxy") as GachaProxy;
		gp.isMultiSummary = false;
		ApplicationFacade.Instance.SendNotification("menu_option_go_home");
	}

	/// <summary>
	/// Does nothing until some card has focus. It overwrites the focused card's content and click
	/// parameter, refreshes the retry state, then reruns OnFocusCard so the labels and focusData
	/// match the new card.
	/// </summary>
	public void replaceCard(DeckItemVO newCard)
	{
		if(focusCard != null)
		{
			focusCard.SetContent(newCard, null);
			UIEventListener.Get(focusCard.gameObject).parameter = newCard;
			UpdateRetryStat();
			OnFocusCard(focusCard.gameObject);
		}
	}
	
	public void SetViewContent(GachaResultVO vo)
	{
		cardList.RemoveAll();
		// Clearing the list and focus first means each result starts from an empty list.
		cardList.ResetFocus();
		
		for(int i=0; i<vo.drop.cardList.Length; i++)
		{
			Card c = Instantiate(cardPrefab) as Card;
			
			c.SetContent(vo.drop.cardList[i], null);

			// OnFocusCard later finds this highlight by the name "focusSprite". It borrows the
			// retry sprite's atlas and starts hidden.
			UISprite focusSprite = NGUITools.AddWidget<UISprite>(c.gameObject);
			focusSprite.name = "focusSprite";
			focusSprite.atlas = retrySprite.atlas;
			focusSprite.spriteName = "common_card_light";
			focusSprite.type = UISprite.Type.Sliced;
			focusSprite.transform.localScale = new Vector3(372f, 560f, 1f);
			focusSprite.gameObject.SetActive(false);
			
			cardList.AddItem(c.gameObject);
			
			// The card's own data is stored as the listener parameter, so a click opens that
			// card's details.
			UIEventListener.Get(c.gameObject).onClick = OnDoubleClickCard;
			UIEventListener.Get(c.gameObject).parameter = vo.drop.cardList[i];
			
			HDebug.Log("gacha id: "+vo.drop.cardList[i].id);
		}
		
		cardList.repositionNow = true;
		
		// The title is formatted with the number of drawn cards.
		topMsg.text = DataStr.getString("gacha.resultTitle", vo.drop.cardList.Length.ToString());
		UpdateRetryStat();
	}
	
	private void OnFocusCard(GameObject obj)
	{
		// Hide the previous highlight before switching focus.
		if(focusCard!=null)
		{
			focusCard.transform.FindChild("focusSprite").gameObject.SetActive(false);
		}
		
		DeckItemVO d = obj.GetComponent<Card>().mData;
		
		cardName.text = DataStr.getString("card.name."+d.id);
		cardHP.text = d.HP.ToString();
		cardATK.text = d.ATK.ToString();
		cardCost.text = d.cost.ToString();
		
		// NGUI colour markup wraps the localized label prefix and is closed by [-]. The rarity
		// name for d.star follows it.
		cardRarity.text = "[FFD190]" + DataStr.getString("common.card.rarity.label") + "[-]" + StringCommon.GetRarityName(d.star);
		
		focusCard = obj.GetComponent<Card>();
		focusCard.transform.FindChild("focusSprite").gameObject.SetActive(true);
		
		focusData = d;
	}
	
	private void UpdateRetryStat()
	{
		GachaProxy gp = ApplicationFacade.Instance.RetrieveProxy("GachaProxy") as GachaProxy;

		// The retry panel appears only for a multi-draw summary that allows retry, once the FTE
		// story stage is complete. The button is enabled only while VIP time remains.
		if(gp.gachaCanRetry && gp.isMultiSummary && FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage))
		{
			vipRetryPanel.SetActive(true);
			// The retry count comes from gp.gachaRetryCount through a localized format string.
			vipRetryCount.text = string.Format(DataStr.getString("vip.gacha.text.times"), gp.gachaRetryCount);

			if(PlayerInfoProxy.GetPlayerInfo().VIPLeftSecs > 0)
			{
				retrySprite.color = Color.white;
				vipRetryButton.isEnabled = true;
			}else{
				retrySprite.color = Color.gray;
				vipRetryButton.isEnabled = false;
			}
		}else{
			vipRetryPanel.SetActive(false);
		}
	}

	private void ShowCardDetail(GameObject obj)
	{
		ApplicationFacade.Instance.SendNotification("showCardBrowser", focusData);
	}
	
	/// <summary>
	/// Opens the browser for the clicked card itself, which need not be the focused card.
	/// </summary>
	private void OnDoubleClickCard(GameObject obj)
	{
		DeckItemVO cardVO = UIEventListener.Get(obj).parameter as DeckItemVO;
		ApplicationFacade.Instance.SendNotification("showCardBrowser", cardVO);
	}
}
