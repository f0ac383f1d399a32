/*
 * Asks the server for gacha lists, draws, VIP retries, events and targeted-gacha data, and
 * forwards each parsed reply as a PureMVC notification. Some values are stored when a request is
 * sent (focusGachaId, targetGacha) and read back in the matching completion handler. A second
 * request of the same kind sent before the first reply arrives replaces the value the first
 * handler will read. Draw and retry replies both update the retry fields and emit doGachaOk.
 */
using System;
using PureMVC.Patterns;
using System.Collections.Generic;

using Cross;
using UnityEngine;

public class GachaProxy : Proxy
{
	public new const string NAME = "GachaProxy";
	GachaListVO gachaList;
	public string focusGachaId;
	/// <summary>
	/// Set this before GetGacha's reply arrives; the handler copies it onto the list VO together
	/// with focusGachaId.
	/// </summary>
	public bool resetPosition;
	public bool isMultiSummary;
	public bool isSingleGacha;

	public int lastGachaId;
	public bool gachaCanRetry;
	public int gachaRetryCount;
	public const bool GACHA_SERVICE_POST = true;
	public QuestRewardNewVO[] extraRewards;

	public GachaProxy() : base(NAME)
	{
	}

	public void GetGacha(string focusGachaId = "-1")
	{
		this.focusGachaId = focusGachaId;
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "GachaService.getGacha");
		DServerConnection.instance.Post<GachaListVO>("api/gacha/getgacha.php", dict, complteHandler);
	}
	
	/// <summary>
	/// Stores the list and stamps the current focus id and reset flag onto it before sending
	/// getGachaOk, so vo must be non-null.
	/// </summary>
	private void complteHandler(GachaListVO vo)
	{
		gachaList = vo;
		gachaList.focusGachaId = focusGachaId;
		gachaList.resetPosition = resetPosition;
		Facade.SendNotification("getGachaOk", vo);
	}			

	//post GachaService.doGacha {'p':{'gachaId':'0001'}}
	private string RetryGachaID = string.Empty;
	/// <summary>
	/// Saves gachaId in RetryGachaID and sends the draw with the device UDID.
	/// </summary>
	public void DoGacha(string gachaId, string targetId)
	{
		RetryGachaID = gachaId;
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "GachaService.doGacha");
		dict.Add("gachaId", gachaId);
		dict.Add("targetId", targetId);
		dict.Add("UDID", ApplicationVO.UDID);
			
		DServerConnection.instance.Post<GachaResultVO>("api/gacha/dogacha.php", dict, DoGachaComplteHandler);
	}

	/// <summary>
	/// Retry state is copied from every draw reply, so it always reflects the latest draw or retry.
	/// </summary>
	private void DoGachaComplteHandler(GachaResultVO vo)
	{
		gachaCanRetry = vo.gachaCanRetry;
		gachaRetryCount = vo.gachaRetryCount;
		SendNotification("doGachaOk", vo);
	}
	
	public void GetGachaEvent()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "GachaService.getGachaEvent");
		DServerConnection.instance.Post<GachaEventsVO>("api/gacha/getgachaevent.php", dict, complteGachaEventHandler);
	}

	GachaEventsVO gachaEvents;
	/// <summary>
	/// Notifies observers first and stores the events afterwards, so handlers of getCachaEvent
	/// still see the previous gachaEvents.
	/// </summary>
	private void complteGachaEventHandler(GachaEventsVO vo)
	{
		Facade.SendNotification("getCachaEvent", vo);
		gachaEvents = vo;
	}

	/// <summary>
	/// Posts to the same endpoint as DoGacha with the retry action and the card's id.
	/// </summary>
	public void DoGachaVipRetry(DeckItemVO card, string targetId)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "GachaService.doVipGachaRetry");
		dict.Add("UDID", ApplicationVO.UDID);
		dict.Add("cardId", card.id.ToString());
		dict.Add("targetId", targetId);
		DServerConnection.instance.Post<GachaResultVO>("api/gacha/dogacha.php", dict, DoGachaVipRetryComplteHandler);
	}

	private void DoGachaVipRetryComplteHandler(GachaResultVO vo)
	{
		gachaCanRetry = vo.gachaCanRetry;
		gachaRetryCount = vo.gachaRetryCount;
		SendNotification("doGachaOk", vo);
	}

	GachaItemVO targetGacha;
	public void GetTargetGacha(GachaItemVO gacha)
	{
		targetGacha = gacha;
		Dictionary<string,string> dict = new Dictionary<string, string>();
		dict.Add("action", "GachaService.getTargetGacha");
		dict.Add("gachaId", gacha.gachaId);
		dict.Add("UDID", ApplicationVO.UDID);
		DServerConnection.instance.Post<TargetGachaVO>("api/gacha/dogacha.php", dict, GetTargetGachaComplteHandler);
	}

	/// <summary>
	/// Fills in the reply with the stored gacha's id, addRate and stars, and the target card id or
	/// an empty string when there is no target card.
	/// </summary>
	private void GetTargetGachaComplteHandler(TargetGachaVO vo)
	{
		vo.fixData(targetGacha.gachaId, targetGacha.addRate, targetGacha.targetCardVO == null ? String.Empty : targetGacha.targetCardVO.id.ToString(), targetGacha.stars);
		SendNotification("moudle_target_gacha_ret", vo);
	}
}
