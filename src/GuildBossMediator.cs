/*
 * Runs the guild boss module. It takes two notifications, one with boss view data and one with
 * battle data. When either one carries a result, it leaves this module and passes the result on as
 * module_guild_boss_result; otherwise it stores the data and shows it in the view. Player actions
 * from the view arrive through handleAction, and starting a fight first checks battle points. The
 * static bKeepAmbientMusic flag is shared with GuildBossResultMediator, which sets it so the raid
 * ambient sound continues across the switch to the result screen and back.
 */
using System;
using System.Collections.Generic;
using PrivetorLab.Core;
using UnityEngine;
using PureMVC.Interfaces;

public class GuildBossMediator : GameModuleMediator {
	public const string NAME = "GuildBossMediator";
	
	public GuildBossView guildBossView 
	{
		get { return ViewComponent as GuildBossView; }
	}
	
	/// <summary>
	/// Set by GuildBossResultMediator when the boss module is directly under the result screen.
	/// While it is true, switching in or out leaves the raid ambient sound running, and each
	/// switch-in resets it to false.
	/// </summary>
	public static bool bKeepAmbientMusic = false;
	
	/// <summary>
	/// This is the last boss view that had no result. The fight, ReEnterBoss and ViewStatus actions
	/// all read it, so a module_guild_boss notification must arrive before any of them.
	/// </summary>
	private ViewBossVO bossData;
	private GuildBossBattle battleData;
	/// <summary>
	/// Stored by OnFightingBoss so that ContinueFight can repeat the fight against the same child
	/// boss.
	/// </summary>
	private ChildBossVO childBossData;
	
	public GuildBossMediator(GuildBossView view) : base(NAME, view)
	{
		// Routes view actions to handleAction and the view's battle-end event to OnBattleEnd.
		view.actionHandler = this;
		view.pkEndHandler += OnBattleEnd;
	}
	
	public override string GetModuleName()
	{
		return "module_guild_boss";
	}
	
	public override void OnRegister()
	{
		base.OnRegister();
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> notifications = base.ListNotificationInterests();

		notifications.Add("module_guild_boss");
		notifications.Add("module_guild_boss_battle");

		return notifications;
	}
	
	public override void OnModuleSwitchedIn()
	{
		MainContainer.SetBackground (null);
		MainContainer.HideSideBar(true);
		if(!bKeepAmbientMusic)
		{
			SoundHelper.StopBG ();
			SoundHelper.PlaySFX("AMB/GuildRaid");
		}
		bKeepAmbientMusic = false;
	}
	
	public override void OnModuleSwitchedOut()
	{
		if(!bKeepAmbientMusic)
		{
			SoundHelper.StopSFX("AMB/GuildRaid");
		}
	}
	
	
	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);
		
		switch(notification.Name)
		{
		case "module_guild_boss":
			ViewBossVO viewBossData = notification.Body as ViewBossVO;
			// A result means the fight is over, so the module pops itself if it is on screen and
			// hands the result to the result module.
			if( viewBossData.result != null )
			{
				if(this.isActive)
				{
					Pop(false);
				}
				SendNotification("module_guild_boss_result", viewBossData.result);
			}
			else
			{
				bossData = viewBossData;
				// openDialog is true only when this notification is what opens the module, that
				// is, when the module was not already active.
				viewBossData.openDialog = !this.isActive;
				if(!this.isActive)
				{
					Push(false, true);
				}
				guildBossView.SetContent(viewBossData);
			}
			break;
		case "module_guild_boss_battle":
			GuildBossBattle vo = notification.Body as GuildBossBattle;
			ApplicationFacade.Instance.SendNotification("close_chat");
			if(vo.result != null )
			{
				if(this.isActive)
				{
					Pop(false);
				}
				// Touch is turned back on before the result screen is shown.
				MainContainer.DisableTouch(false);
				SendNotification("module_guild_boss_result", vo.result);
			}
			else
			{
				battleData = vo;
				guildBossView.SetBattle(vo);
				SoundHelper.PlayBG("MUS/Guild/BossBattle", true);
			}
			break;
		}
	}
	
	public override void handleAction ( string action, object data, object sender) {
		switch (action ) {
		case "BeginFight":
			ChildBossVO pData = data as ChildBossVO;
			bool isEnough = false;
			// With a cost limit, only the smaller of the limit and the deck cost is needed. For
			// example, limit 30 and total cost 45 require curBP >= 30, while limit 0 requires the
			// full 45.
			if(pData.costLimit > 0)
			{
				isEnough = PlayerInfoProxy.GetPlayerInfo().curBP >= Math.Min(pData.costLimit, PlayerInfoProxy.GetPlayerInfo().totalCost) ;
			}
			else
			{
				isEnough = PlayerInfoProxy.GetPlayerInfo().curBP >= PlayerInfoProxy.GetPlayerInfo().totalCost;
			}
			
			if(!isEnough) 
			{
				
				// If even maximum BP is below the deck cost, refilling cannot help, so only a tip
				// is shown. Otherwise the player is offered an item to restore BP, and the fight
				// starts only if they confirm.
				if ( PlayerInfoProxy.GetPlayerInfo().maxBP < PlayerInfoProxy.GetPlayerInfo().totalCost ){
					string text = DataStr.getString("deck.saveTip.exceed") ;
					ConfirmationVO confirm = new ConfirmationVO(text, "Tip", ConfirmationVO.BUTTON_OK, delegate(bool yes) {
					}, false);
					SendNotification("showConfirmation", confirm);
				} else {
					UseItemConfirmationVO confirmation = new UseItemConfirmationVO( string.Empty,
							                        UserProperty.AssetType.STAT_BP,
													1,
													true,
													new ConfirmCallback(delegate(bool yes) {
								if (yes) {
									
									OnFightingBoss(pData);

								}
							}
					), UseItemConfirmationVO.UseItemType.NormalType);
					SendNotification("module_use_item_prompt", confirmation );
				}
				
				// Returns without fighting, because in this branch the fight can only start from
				// the prompt's callback.
				return ;
			}else{
				OnFightingBoss(pData);
			}
			break;
		case "ReEnterBoss":
			GuildBossProxy rProxy = ApplicationFacade.Instance.RetrieveProxy("GuildBossProxy") as GuildBossProxy;
			rProxy.ViewBoss(bossData.battle.boss.battleId);
			break;
		case "ContinueFight":
			GuildBossProxy bsProxy = ApplicationFacade.Instance.RetrieveProxy("GuildBossProxy") as GuildBossProxy;			
			// Repeats the fight with the stored child boss. The last argument is 1 here and 0 in
			// OnFightingBoss.
			bsProxy.FightBoss(bossData, childBossData, 1);
			break;
		case "QuitBoss":
			this.Pop(true);
			break;
		case "LevelUpProcess":
			PlayerInfoProxy playerInfoProxy = ApplicationFacade.Instance.RetrieveProxy( "PlayerInfoProxy" ) as PlayerInfoProxy;
			playerInfoProxy.LevelUpEventProcess();
			break;
		case "ViewStatus":
			GuildBossProxy proxy = Facade.RetrieveProxy( "GuildBossProxy" ) as GuildBossProxy;
			proxy.GetResult(bossData.battle.boss.battleId);
			break;
		default:
			break;
		}
	}

	public void OnBattleEnd(object sender, SimpleEventArgs args)
	{
		// Uses the battleData from the last battle notification. Any winner value other than
		// "self" shows the defeat result.
		if(battleData.battle.winner == "self") 
		{
			guildBossView.ShowWinResult(battleData);
		}
		else
		{
			guildBossView.ShowDefeatedResult(battleData);
		}
	}
	
	public void OnFightingBoss(ChildBossVO data)
	{
		GuildBossProxy bsProxy = ApplicationFacade.Instance.RetrieveProxy("GuildBossProxy") as GuildBossProxy;			
		// FightBoss receives the new child boss before childBossData is overwritten.
		bsProxy.FightBoss(bossData, data, 0);
		childBossData = data;
	}
}
