/*
 * Wraps the gift box server calls (listing unclaimed gifts, claiming one, claiming all) and passes
 * each reply on as a notification. Single claims and claim-all share OnClaimCallBack, so observers
 * of module_gift_box_result get the same notification for both.
 */
using System.Collections.Generic;
using PureMVC.Patterns;

public class GiftBoxProxy : Proxy
{
	public new const string NAME = "GiftBoxProxy";
	
	public GiftBoxProxy() : base(NAME)
	{
		
	}
	
	/**
	 * To receive all unclaim gift to GiftBox  
	 */
	public void GetGiftBox()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "GiftBoxService.getGifts");
		DServerConnection.instance.Post<GiftBoxVO>("gateway.php", dict, OnReceiveGiftBox);
	}
	
	/// <summary>
	/// Passes the box straight to observers; the proxy keeps no copy.
	/// </summary>
	public void OnReceiveGiftBox(GiftBoxVO boxVO)
	{
		SendNotification("module_gift_box", boxVO);
	}
	
	/**
	 * To Receive Selected Item Claim from gift box 
	 * @id - Actually it is ID of GiftBoxVO
	 */
	public void ClaimItem(int id)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "GiftBoxService.receiveGift");
		// The server receives the id under the giftGid key, as a decimal string.
		dict.Add("giftGid", id.ToString());
		DServerConnection.instance.Post<GiftBoxResultVO>("gateway.php", dict, OnClaimCallBack);
	}
	
	public void ClaimAllItem()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "GiftBoxService.receiveAllGifts");
		DServerConnection.instance.Post<GiftBoxResultVO>("gateway.php", dict, OnClaimCallBack);
	}

	public void OnClaimCallBack(GiftBoxResultVO result)
	{
		SendNotification("module_gift_box_result", result);
	}
}
