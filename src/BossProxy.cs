/*
 * Asks the server for a boss battle, plain or against a robot, and passes the PVEInfoVO reply on
 * as module_boss_fighting.
 */
using System.Collections.Generic;
using PureMVC.Patterns;

public class BossProxy : Proxy
{
	public new const string NAME = "BossProxy";

	public BossProxy() : base(NAME)
	{
	}

	public void Battle(int battleId, int finder, string source)
	{
		// battleId and finder go as decimal strings, and source is sent as given.
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "BossService.battle");
		dict.Add("battleId", battleId.ToString());
		dict.Add("finder", finder.ToString());
		dict.Add("source", source);
		DServerConnection.instance.Post<PVEInfoVO>("api/boss/battle.php", dict, BattleHandler);
	}

	public void BattleRobot(int battleId, int finder, string source)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "BossService.battleRobot");
		dict.Add("battleId", battleId.ToString());
		dict.Add("finder", finder.ToString());
		dict.Add("source", source);
		DServerConnection.instance.Post<PVEInfoVO>("api/boss/battlerobot.php", dict, BattleHandler);
	}

	/// <summary>
	/// Both Battle and BattleRobot end here, so the notification does not say which kind of battle
	/// was asked for.
	/// </summary>
	private void BattleHandler(PVEInfoVO vo)
	{
		SendNotification("module_boss_fighting", vo);
	}
}
