using System.Collections.Generic;
using PureMVC.Patterns;

/// <summary>
/// The castle siege: the castles and their ranking, a castle's state on entering, and the
/// encounter battles. Each reply is told as "&lt;method&gt;Ok".
/// </summary>
public class CastleSiegeProxy : Proxy
{
	public new const string NAME = "CastleSiegeProxy";

	public CastleSiegeProxy()
		: base(NAME)
	{
	}

	private void Post(string method, params string[] keyValues)
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		fields.Add("action", "CastleService." + method);
		for (int i = 0; i + 1 < keyValues.Length; i += 2)
		{
			if (keyValues[i + 1] != null)
			{
				fields.Add(keyValues[i], keyValues[i + 1]);
			}
		}
		DServerConnection.instance.Post<BaseVO>(ApplicationProxy.GATEWAY, fields, delegate(BaseVO vo)
		{
			SendNotification(method + "Ok", vo);
		});
	}

	public void getCastles(string castleId)
	{
		Post("getCastles", "castleId", castleId);
	}

	public void getCastleRank()
	{
		Post("getCastleRank");
	}

	public void getEnterCastleStatus(string castleId, CompleteCallBack<CastleInfoVO> onDone)
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		fields.Add("action", "CastleService.getEnterCastleStatus");
		fields.Add("castleId", castleId);
		DServerConnection.instance.Post<CastleInfoVO>(ApplicationProxy.GATEWAY, fields, onDone);
	}

	/// <summary>
	/// After retreating from a castle's NPC battle: back from the battle to the castle's state.
	/// </summary>
	public void retreateCastleNpcBattle(CastleInfoVO vo)
	{
		SendNotification("popModuleStack");
		SendNotification("module_castle_enter_state", vo);
	}

	/// <summary>
	/// Leaves the screen on top and enters the castle with its state.
	/// </summary>
	public void popAndEnterCastle(CastleInfoVO vo)
	{
		SendNotification("popModuleStack", false);
		SendNotification("module_castle_enter_state", vo);
	}

	public void encounterRetreat()
	{
		Post("encounterRetreat");
	}

	public void encounterBattle()
	{
		Post("encounterBattle");
	}

	public void castleNpcEncounter()
	{
		Post("castleNpcEncounter");
	}

	public void castleGarrisonEncounter(string uid)
	{
		Post("castleGarrisonEncounter", "uid", uid);
	}
}
