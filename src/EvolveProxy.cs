using System.Collections.Generic;
using PureMVC.Patterns;

/// <summary>
/// Evolves a leader card with a sacrifice of the same card; the reply (the new card) is sent as
/// "evolveCardReply".
/// </summary>
public class EvolveProxy : Proxy
{
	public new const string NAME = "EvolveProxy";

	public EvolveProxy() : base(NAME) { }

	public void EvolveCards(int leaderGid, int sacrificeGid)
	{
		Dictionary<string, string> param = new Dictionary<string, string>();
		param.Add("action", "CardService.evolveCard");
		param.Add("leader", leaderGid.ToString());
		param.Add("sacrifice", sacrificeGid.ToString());
		DServerConnection.instance.Post<EvolveResultVO>("api/card/evolvecard.php", param, EvolveCardsComplete);
	}

	void EvolveCardsComplete(EvolveResultVO vo)
	{
		SendNotification("evolveCardReply", vo);
	}
}
