/*
 * Routes a side bar click, given as a module name, to its loading action. Most modules trigger a
 * proxy request whose result arrives later through that proxy's own notifications. A few modules
 * send a notification directly or push a mediator. Names that none of the cases match go to an
 * inner switch: jump_ aliases re-send sideBarClick with their real module, and any other name is
 * sent out unchanged as a notification.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SideBarClickCommand : SimpleCommand
{
	public SideBarClickCommand()
	{
	}

	public override void Execute(INotification notification)
	{
		// A non-string or null body makes moduleName null. That value matches no case and is sent
		// as the notification name in the final default.
		string moduleName = notification.Body as string;
		switch (moduleName)
		{
			case "module_home":
				HomeProxy homeProxy = Facade.RetrieveProxy("HomeProxy") as HomeProxy;
				homeProxy.loadInfo();
				break;
			case "module_quest":
				// The FTE stage-0 finish message is sent before the quest maps are requested.
				SendNotification("fte_command_msg", "fte_command_finish_stage0");
				QuestProxy questProxy = Facade.RetrieveProxy("QuestProxy") as QuestProxy;
				questProxy.GetMaps();
				break;
			case "module_quest_move":
				SendNotification("questBeginWalk");
				break;
			case "module_gacha":
				GachaProxy gachaProxy = Facade.RetrieveProxy("GachaProxy") as GachaProxy;
				gachaProxy.resetPosition = true;
				// "-1" is passed as the gacha argument, whereas OpenModuldWithParameterCommand
				// passes its parameter here.
				gachaProxy.GetGacha("-1");
				break;
			case "module_achievement":
				AchievementProxy achievementProxy = Facade.RetrieveProxy(AchievementProxy.NAME) as AchievementProxy;
				achievementProxy.GetAchievements();
				break;
			case "module_gacha_event":
				GachaProxy gachaProxy1 = Facade.RetrieveProxy("GachaProxy") as GachaProxy;
				gachaProxy1.GetGachaEvent();
				break;
			case "module_deck_manager":
				DeckProxy deckProxy = Facade.RetrieveProxy("DeckProxy") as DeckProxy;
				// The same GetDeck call serves three modules. The string argument tells them
				// apart: getDeckOk here, and the evolve names below.
				deckProxy.GetDeck("getDeckOk");
				break;
			case "module_card_enhance":
			case "module_merge":
			{
				MergeProxy mergeProxy = Facade.RetrieveProxy("MergeProxy") as MergeProxy;
				mergeProxy.GetEnhanceCards();
				break;
			}
			case "module_shop":
				ItemProxy itemProxy = Facade.RetrieveProxy("ItemProxy") as ItemProxy;
				itemProxy.GetShopList();
				break;
			case "module_boss_list":
				SendNotification("getBossList");
				break;
			case "module_pop_stack":
				SendNotification("popModuleStack");
				break;
			case "module_pvp":
				// A locked arena shows a confirmation using the localized pvp.locked.tip text
				// instead of requesting arena data.
				if (!PlayerInfoProxy.Instance().data.arenaLocked)
				{
					PVPProxy pVPProxy = Facade.RetrieveProxy("PVPProxy") as PVPProxy;
					pVPProxy.GetBigArena();
				}
				else
				{
					string str = DataStr.getString("pvp.locked.tip");
					// The OK callback does nothing, so closing the dialog has no further effect.
					ConfirmationVO confirmationVO = new ConfirmationVO(str, "Failed", ConfirmationVO.BUTTON_OK, (bool ok) =>
					{
						return;
					}, false);
					ApplicationFacade.Instance.SendNotification("showConfirmation", confirmationVO);
				}
				break;
			case "module_evolve_home":
			{
				EvolveHomeMediator evolveHomeMediator = Facade.RetrieveMediator("evolve_home_mediator") as EvolveHomeMediator;
				evolveHomeMediator.Push(false, true);
				break;
			}
			case "module_evolve_evolve":
			{
				DeckProxy deckProxy1 = Facade.RetrieveProxy("DeckProxy") as DeckProxy;
				deckProxy1.GetDeck("evolve_evolve_get_deck_ok");
				break;
			}
			case "module_evolve_sell":
			case "module_evolve_sell_card":
			{
				DeckProxy deckProxy2 = Facade.RetrieveProxy("DeckProxy") as DeckProxy;
				deckProxy2.GetDeck("evolve_sell_get_deck_ok");
				break;
			}
			case "get_login_reward_from_profile":
			{
				ApplicationProxy applicationProxy = Facade.RetrieveProxy("ApplicationProxy") as ApplicationProxy;
				applicationProxy.manualShowLoginRewards();
				break;
			}
			case "module_guild":
			{
				GuildProxy guildProxy = Facade.RetrieveProxy("GuildProxy") as GuildProxy;
				guildProxy.getGuild();
				break;
			}
			case "module_castle_world_map":
			{
				CastleSiegeProxy castleSiegeProxy = Facade.RetrieveProxy("CastleSiegeProxy") as CastleSiegeProxy;
				// getCastles gets a null argument.
				castleSiegeProxy.getCastles(null);
				break;
			}
			case "module_castle_siege_rank":
			{
				CastleSiegeProxy castleSiegeProxy1 = Facade.RetrieveProxy("CastleSiegeProxy") as CastleSiegeProxy;
				castleSiegeProxy1.getCastleRank();
				break;
			}
			case "module_castle_march":
			{
				SendNotification("module_castle_march_go");
				break;
			}
			default:
				// The jump_ cases re-enter this command through sideBarClick. For example,
				// jump_arena runs the module_pvp case above, including its lock check.
				switch (moduleName)
				{
					case "jump_gacha":
						SendNotification("sideBarClick", "module_gacha");
						break;
					case "jump_arena":
						SendNotification("sideBarClick", "module_pvp");
						break;
					case "jump_guild":
						SendNotification("sideBarClick", "module_guild");
						break;
					case "jump_daily_quest":
						SendNotification("module_daily_quest");
						break;
					case "jump_vip":
						SendNotification("module_vip");
						break;
					default:
						HDebug.Log("send the moduleName " + moduleName + "\n");
						// Any unmatched name is sent directly as a notification, so module names
						// without a loader still reach their own handlers.
						SendNotification(moduleName);
						break;
				}
				break;
		}
	}
}
