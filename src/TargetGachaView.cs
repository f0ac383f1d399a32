/*
 * Lets the player mark one card from a TargetGachaVO's card list as a summon target. setContent
 * fills cardPage with the cards and receives mark changes through cardMarkHandler, which tracks
 * the marked item in showCardVO and mirrors it in the preview card and effect label. When filled,
 * it selects the stored target card, or the first card when there is no stored target or it is
 * gone. Star sprites follow the absolute star value. Confirm and close are reported to
 * actionHandler as TG_CONFIRM and TG_CLOSE, and a stored target that has vanished is reported as
 * TG_CLEAR.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PrivetorLab.Core;
using PrivetorUtilities;

public class TargetGachaView : MonoBehaviour
{
	public const string TG_CONFIRM = "tg_confirm";
	public const string TG_CLEAR = "tg_clear";
	public const string TG_CLOSE = "tg_close";
	
	/// <summary>
	/// Set by the mediator's constructor. Every call in this class checks it for null first.
	/// </summary>
	public IActionHandler actionHandler;
	public UICardPage cardPage;
	public Card showCard;
	public UILabel m_effectLabel;
	public UILabel m_noSelectedLabel;
	public UILabel m_starDescLabel;
	public UIImageButton m_confirmButton;
	
	public UISprite[] stars;
	
	// Use this for initialization
	void Start () 
	{
		showCard.gameObject.SetActive(false);
		UIEventListener.Get(showCard.gameObject).onClick = showCardClick;
		UIEventListener.Get(m_confirmButton.gameObject).onClick = confirmSelected;
		cardPage.SetCanDragX(false);		
		cardPage.needResortOnEnable = false;
	}
	
	private void showCardClick( GameObject go )
	{
		// Opens the browser only while a card is marked.
		if(showCardVO != null && showCardVO.isMarked)
		{
			DeckItemVO d = go.GetComponent<Card>().mData;
			
			ApplicationFacade.Instance.SendNotification("showCardBrowser", d);		
		}
	}
	
	private void confirmSelected( GameObject go )
	{
		if(actionHandler != null)
		{	
			if(showCardVO != null)
			{
				actionHandler.handleAction(TG_CONFIRM,showCardVO.data,null);
			}
			else
			{
				actionHandler.handleAction(TG_CONFIRM,null,null);
			}
		}
	}
	
	/// <summary>
	/// Stores the checkbox for Reset. Marking an item shows it. Unmarking clears the preview only
	/// when that item is the one shown, so unmarking any other item leaves the preview alone.
	/// </summary>
	public void cardMarkHandler(UICardPageItemVO vo,UICheckbox checkbox)
	{
		checkedCard = checkbox;
		if(vo.isMarked)
		{
			showCardVO = vo;
			ShowSelectedCard();
		}
		else if(showCardVO == vo)
		{
			ClearSelectedCard();
		}	
	}
	
	/// <summary>
	/// Does nothing unless a marked item exists. The effect text includes dvo.targetAddRate, so
	/// setContent must have run first.
	/// </summary>
	public void ShowSelectedCard()
	{
		if(showCardVO != null && showCardVO.isMarked)
		{
			showCard.SetContent(showCardVO.data);
			showCard.gameObject.SetActive(true);
			m_effectLabel.gameObject.SetActive(true);
			m_noSelectedLabel.gameObject.SetActive(false);
			PrivetorUtilities.Utils.SetLabel(m_effectLabel,string.Format(DataStr.getString("vip.summonSelect.text.intro"),dvo.targetAddRate));
		}
	}
	
	private void ClearSelectedCard()
	{
		showCardVO = null;
		showCard.gameObject.SetActive(false);
		showCard.SetContent(null);
		m_effectLabel.gameObject.SetActive(false);
		m_noSelectedLabel.gameObject.SetActive(true);
	}
	
	private UICardPageItemVO showCardVO;
	private TargetGachaVO dvo;
	public void setContent(TargetGachaVO ret)
	{
		// Starts from a cleared preview so the previous card does not stay on screen.
		ClearSelectedCard();
		cardPage.listenerMarkHandler = cardMarkHandler;
		dvo = ret;
		List<UICardPageItemVO> list = new List<UICardPageItemVO>();
		foreach(DeckItemVO iv in dvo.cards)
		{
			UICardPageItemVO vo = new UICardPageItemVO();
			vo.data = iv;
			list.Add(vo);
		}
		cardPage.isShowMarkButton = true;
		cardPage.SetPageContents(list,1);
		if(!string.IsNullOrEmpty(ret.targetCardID))
		{
			// targetCardID must parse as an int. A null result means no card in the page matched.
			GameObject go = cardPage.PingItem(int.Parse(ret.targetCardID));
			if(go != null){
				// A simulated click plus a checked box selects the item as a tap would.
				go.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
				go.GetComponent<UICheckbox>().isChecked = true;
			}
			else
			{
				//之前认证的目标卡在你现在的卡组中已经移除了
				if(actionHandler != null)
				{
					actionHandler.handleAction(TG_CLEAR,null,null);
				}
				PingFirstItem();
			}
		}
		else
		{
			PingFirstItem();
		}
		// The magnitude of stars sets how many sprites show, and its sign picks the text. For
		// example, stars = -3 shows three sprites with "gacha.starsDesc2", and 0 shows none with
		// "gacha.starsDesc2".
		int starCount = System.Math.Abs(ret.stars);
		for(int i = 0 ; i < this.stars.Length ; i++)
		{
			this.stars[i].gameObject.SetActive(i < starCount);
		}
		
		if(ret.stars > 0)
		{
			m_starDescLabel.text = DataStr.getString("gacha.starsDesc");
		}
		else
		{
			m_starDescLabel.text = DataStr.getString("gacha.starsDesc2");
		}
	}
	
	private void PingFirstItem()
	{
		// With no cards, the preview is hidden instead.
		if(dvo.cards.Count > 0){
			GameObject go = cardPage.PingFirstItem();
			if(go != null){
				go.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
				go.GetComponent<UICheckbox>().isChecked = true;
			}
		}
		else
		{
			showCard.gameObject.SetActive(false);
			showCard.SetContent(null);
		}
	}
	
	/// <summary>
	/// Unchecks only the last checkbox passed to cardMarkHandler, then empties the page. showCardVO
	/// is left unchanged here.
	/// </summary>
	public void Reset()
	{
		if(checkedCard != null)
		{
			checkedCard.isChecked = false;
		}
		cardPage.ClearPageContent();
	}
	
	private UICheckbox checkedCard;
	private void OnHomeClick()
	{
		if(actionHandler != null)
		{
			// TG_CLOSE goes out before the go-home request, so the mediator clears the marked card
			// first.
			actionHandler.handleAction(TG_CLOSE,null,null);
		}
		ApplicationFacade.Instance.SendNotification("menu_option_go_home");
	}
}
