using System.Collections.Generic;
using PureMVC.Patterns;

public class PVPProxy : Proxy
{
	public new const string NAME = "PVPProxy";

	/// <summary>
	/// The big arena that an event link asks to open; used by the next GetBigArena only, 0 for the
	/// current one.
	/// </summary>
	public static int eventBigArenaId;

	public PVPProxy() : base(NAME)
	{
	}

	public void GetBigArena()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "PVPService.getBigArena");
		dict.Add("bigArenaId", eventBigArenaId.ToString());
		eventBigArenaId = 0;
		DServerConnection.instance.Post<BigArenaVO>("api/pvp/getbigarena.php", dict, GetBigArenaHandler);
	}

	private void GetBigArenaHandler(BigArenaVO vo)
	{
		vo.FixData();
		SendNotification("module_arena_lobby", vo);
	}

	public void battleWithUser(string uid)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "PVPService.battle");
		dict.Add("uid", uid);
		DServerConnection.instance.Post<PVPInfoVO>("api/pvp/battle.php", dict, BattleHandler);
	}

	private void BattleHandler(PVPInfoVO vo)
	{
		SendNotification("module_pvp_fighting", vo);
	}
}
