/*
 * Posts guild boss actions to the server and passes each reply on as a notification. The unleash
 * and view replies share module_guild_boss, and the result and dice-roll replies share
 * module_guild_boss_result. The list and battle replies each have their own notification.
 */
using System.Collections.Generic;
using PureMVC.Patterns;

public class GuildBossProxy : Proxy
{
	public new const string NAME = "GuildBossProxy";
	public GuildBossProxy() : base(NAME)
	{
	}
	
	public void GetGuildBossList(string id)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "GuildService.getGuildBoss");
		dict.Add("id", id);
		DServerConnection.instance.Post<GuildBossList>("api/guild/getguildboss.php", dict, GetGuildBossListHandler);
	}

	private void GetGuildBossListHandler(GuildBossList vo)
	{
		SendNotification("guildBossList", vo);
	}
	
	/// <summary>
	/// Only the boss id is sent; the ViewBossVO reply is handled the same way as ViewBoss.
	/// </summary>
	public void UnleashBoss(GuildBossVO vo)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "GuildService.unleashBoss");
		dict.Add("bossId", vo.bossId.ToString());
		DServerConnection.instance.Post<ViewBossVO>("api/guild/unleashboss.php", dict, UnleashBossHandler);
	}

	private void UnleashBossHandler(ViewBossVO vo)
	{
		SendNotification("module_guild_boss", vo);
	}
	
	public void ViewBoss(int battleId)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "GuildService.viewBoss");
		dict.Add("battleId", battleId.ToString());
		DServerConnection.instance.Post<ViewBossVO>("api/guild/viewboss.php", dict, ViewBossHandler);
	}

	private void ViewBossHandler(ViewBossVO vo)
	{
		SendNotification("module_guild_boss", vo);
	}
	
	/// <summary>
	/// battleId comes from the viewed boss's battle data and childId from the chosen child;
	/// continueFight is sent as a decimal string and defaults to 0.
	/// </summary>
	public void FightBoss(ViewBossVO bossVO, ChildBossVO childVO, int continueFight = 0)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "GuildService.battle");
		dict.Add("battleId", bossVO.battle.boss.battleId.ToString());
		dict.Add("childId", childVO.childId.ToString());
		dict.Add("continue", continueFight.ToString());
		DServerConnection.instance.Post<GuildBossBattle>("api/guild/battle.php", dict, FightBossHandle);
	}

	private void FightBossHandle(GuildBossBattle vo)
	{
		// Disables touch before observers receive the battle.
		MainContainer.DisableTouch(true);
		SendNotification("module_guild_boss_battle", vo);
	}
	
	public void GetResult( int battleID )
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "GuildService.viewResult");
		dict.Add("battleId", battleID.ToString());
		DServerConnection.instance.Post<GuildBossResult>("api/guild/viewresult.php", dict, GetResultHandler);
	}
	
	public void GetResultHandler(GuildBossResult vo)
	{
		SendNotification("module_guild_boss_result", vo);
	}
	
	public void RollDice ( int battleID )
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "GuildService.roll");
		dict.Add("battleId", battleID.ToString());
		DServerConnection.instance.Post<GuildBossResult> ("api/guild/roll.php", dict, RollDiceHandler);
	}
	
	/// <summary>
	/// Marks the result as coming from a roll so observers of the shared module_guild_boss_result
	/// can tell it apart from GetResult's reply.
	/// </summary>
	public void RollDiceHandler (GuildBossResult vo)
	{
		vo.isRoll = true;
		SendNotification("module_guild_boss_result", vo);
	}
}
