using System.Collections.Generic;
using PureMVC.Patterns;

/// <summary>
/// One card's detail and its lock on the server.
/// </summary>
public class CardProxy : Proxy
{
	public new const string NAME = "CardProxy";

	public CardProxy() : base(NAME)
	{
	}

	public void GetCardDetail(int cardId)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "CardService.getCardDetail");
		dict.Add("cardId", cardId.ToString());
		DServerConnection.instance.Post<CardDetailVO>("api/card/getcarddetail.php", dict, GetCardDetailCompleteHandler);
	}

	private void GetCardDetailCompleteHandler(CardDetailVO vo)
	{
		SendNotification("getCardDetailOk", vo);
	}

	/// <summary>
	/// Locks an unlocked card and unlocks a locked one; the reply holds the card's new lock_state.
	/// </summary>
	public void ToogleCardLock(int gid)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "CardService.toggleCardLock");
		dict.Add("gid", gid.ToString());
		DServerConnection.instance.Post<CardLocklVO>("api/card/lockcard.php", dict, ToogleCardLockCompleteHandler);
	}

	private void ToogleCardLockCompleteHandler(CardLocklVO vo)
	{
		SendNotification("toogleCardLockOk", vo);
	}
}
