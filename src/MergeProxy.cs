/*
 * Holds the player's card list and deck ids in static fields shared by every instance, and sends
 * card-enhance requests. complteHandler replaces both static fields and marks cards that are in
 * the deck. GetHeroCards and GetTrashCards filter copies of the card list. getVipEnhanceTip picks
 * the VIP enhance text from the player's VIP state.
 */
using UnityEngine;
using System.Collections.Generic;

using PureMVC.Patterns;
using JsonFx;
using JsonFx.Json;
using System;

public class MergeProxy : Proxy
{
	public new const string NAME = "MergeProxy";
	public const bool CARD_SERVICE_POST = true;

	/// <summary>
	/// Ids of the cards in the deck. The array stays null until complteHandler runs, and
	/// IsCardInDeck and GetTrashCards iterate over it.
	/// </summary>
	public static int[] cardsInDeck = null;
	
	public static List<DeckItemVO> allCards = new List<DeckItemVO>();
	public MergeProxy() : base(MergeProxy.NAME) { }
	
	//设置英雄增强后的属性
	public void EnhanceCard( int heroId, List<int> trash )
	{
		Dictionary<string ,string > param = new Dictionary<string, string>();
		param.Add("action","CardService.enhanceCard");
		param.Add("enhanced",heroId.ToString());
		param.Add("enhancer",PrivetorUtilities.Utils.IntArrayToStr(trash));
		DServerConnection.instance.Post<EnhanceResultVO>("api/card/enhancecard.php", param, HanceCardComplteHandler);
	}
	void HanceCardComplteHandler(EnhanceResultVO vo)
	{
		Facade.SendNotification("enhanceCardReply",vo);
	}
	
	//得到所有卡牌
	public void GetEnhanceCards()
	{
		Dictionary<string ,string > param = new Dictionary<string, string>();
		param.Add("action","CardService.getCardsEnhance");
		DServerConnection.instance.Post<GetEnhanceCardsVO>("api/card/getcardenhance.php", param, complteHandler);
	}

	void complteHandler(GetEnhanceCardsVO vo)
	{
		// The card list is copied into a new list, so later AddCard and DelCard calls do not touch
		// vo.cards.
		allCards = new List<DeckItemVO>(vo.cards);
		cardsInDeck = vo.deck;
		foreach(DeckItemVO dvo in allCards)
		{
			if (dvo != null)
			{
				if (IsCardInDeck(dvo.gid))
				{
					// Cards found in the deck get parted = 1; the others keep their value.
					dvo.parted = 1;
				}
			}
		}
		SendNotification("getEnhanceCardReply", vo);
	}

	public static string getVipEnhanceTip(int VIPLV, bool isEnhenceResult = false, int resultValue = 0)
	{
		PlayerInfo playerInfo = PlayerInfoProxy.GetPlayerInfo();
		GDSProxy gdsProxy = ApplicationFacade.Instance.RetrieveProxy("gds_proxy") as GDSProxy;
		// The lowest VIP level that unlocks the enhance bonus.
		int vipLV = gdsProxy.getEnhanceVipBonusLowLevel();
		if (gdsProxy.GetVipState(playerInfo) == GDSProxy.VIPState.Expired) {
			return DataStr.getString("vip.chrome.expiredDuration");
		} else if (gdsProxy.GetVipState(playerInfo) == GDSProxy.VIPState.Active) {
			// The check uses the player's own VIPLV, while the bonus lookup below uses the VIPLV
			// parameter minus one.
			if (playerInfo.VIPLV >= vipLV) {
				if (!isEnhenceResult) {
					int exp = gdsProxy.GetAdditionalEnhanceEXPByVIP(VIPLV - 1);
					return DataStr.getString ("vip.enhanceExp.text",  exp);
				} else{
					return DataStr.getString ("vip.enhance.text.bonus",  resultValue);
				}
			} else {
				return DataStr.getString ("vip.enhanceExp.unlockText",  vipLV);
			}
		} else if (gdsProxy.GetVipState(playerInfo) == GDSProxy.VIPState.Disabled) {
			return DataStr.getString ("vip.enhanceExp.unlockText",  vipLV);
		}
		// Returned for any VIP state other than Expired, Active or Disabled.
		return string.Empty;
	}

	public List<DeckItemVO> GetHeroCards( bool bAll = true )
	{
		List<DeckItemVO> list = new List<DeckItemVO>(allCards);
		if ( !bAll )
		{
			int i = 0;
			// Removes entries in place and advances only when nothing was removed. With bAll
			// false, stars 1, 3 and 2 leave 1 and 2; null entries stay.
			while(i < list.Count)
			{
				DeckItemVO heroVo = list[i];
				if( heroVo != null && heroVo.star > 2)
				{
					list.Remove(heroVo);
				}
				else
				{
					i++;
				}
			}
		}
		return list;
	}

	public List<DeckItemVO> GetTrashCards( bool bAll = true )
	{
		List<DeckItemVO> list = GetHeroCards( bAll );
		// Removes each deck card from the filtered copy, leaving only cards outside the deck.
		foreach(int cardId in cardsInDeck)
		{
			removeCardById(list, cardId);
		}

		HDebug.Log("trash num = " + list.Count + "\n");
		return list;
	}
	
	public bool IsCardInDeck( int gid )
	{
		foreach(int dgid in cardsInDeck)
		{
			if(dgid == gid)
			{
				return true;
			}
		}
		return false;
	}
	
	public bool IsCardInParty( int gid )
	{
		return IsCardInDeck(gid);
	}
	
	public void AddCard( DeckItemVO  vo )
	{
		allCards.Add( vo );

	}
	
	public void DelCard( int cardId )
	{
		removeCardById( allCards, cardId );
	}

	private void removeCardById( List<DeckItemVO> myList, int id )
	{
		// Removes the first match and returns at once, so the loop never continues after the list
		// has changed.
		foreach(DeckItemVO v in myList) 
		{ 
			if( v != null && v.gid == id )
			{
				myList.Remove( v );
				return;
			}
		}
	}
}
