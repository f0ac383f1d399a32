/*
 * Turns a module-switch notification into UI state changes. It looks the module name up in two
 * static tables. menuMap supplies the side toolbar menu to show, and abpMap decides whether the
 * AP/BP display is shown. It then sends a set of boolean notifications that switch chat, the offer
 * tool, interstitial ads, the daily quest badge and the VIP level-up badge on or off for that
 * module. A final check forces chat off until player data exists and the story stage is complete,
 * and the keyboard cursor is cleared on every switch.
 */
using MiniJSON;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class ModuleSwitchedCommad : SimpleCommand
{
	/// <summary>
	/// Maps a module notification name to the menu name sent with showSideToolBar; several modules
	/// share the value "empty", which is still non-empty and so is still sent.
	/// </summary>
	public static Dictionary<string, string> menuMap;

	/// <summary>
	/// Holds AP/BP display modes per module: 1 shows the display, 0 hides it, and 3 leaves it as it
	/// is; a module missing from the table hides it.
	/// </summary>
	public static Dictionary<string, int> abpMap;

	static ModuleSwitchedCommad()
	{
		ModuleSwitchedCommad.menuMap = new Dictionary<string, string>();
		ModuleSwitchedCommad.menuMap.Add("module_home", "home");
		ModuleSwitchedCommad.menuMap.Add("module_quest", "quest_map");
		ModuleSwitchedCommad.menuMap.Add("module_questing", "questing");
		ModuleSwitchedCommad.menuMap.Add("module_gacha", "gacha");
		ModuleSwitchedCommad.menuMap.Add("moudle_target_gacha", "target_gacha");
		ModuleSwitchedCommad.menuMap.Add("module_gacha_summary", "back_pop_stack");
		ModuleSwitchedCommad.menuMap.Add("module_gacha_event", "gacha_event");
		ModuleSwitchedCommad.menuMap.Add("module_deck_manager", "deck_manager");
		ModuleSwitchedCommad.menuMap.Add("module_deck_editor", "deck_edit");
		ModuleSwitchedCommad.menuMap.Add("module_new_deck_editor", "new_deck_edit");
		ModuleSwitchedCommad.menuMap.Add("module_card_merge_result", "merge_result");
		ModuleSwitchedCommad.menuMap.Add("module_shop", "shop");
		ModuleSwitchedCommad.menuMap.Add("module_boss_list", "boss_list");
		ModuleSwitchedCommad.menuMap.Add("module_card_browser", "card_browser");
		ModuleSwitchedCommad.menuMap.Add("module_boss_show", "boss_show");
		ModuleSwitchedCommad.menuMap.Add("module_player_info", "player_info");
		ModuleSwitchedCommad.menuMap.Add("module_pvp", "pvp");
		ModuleSwitchedCommad.menuMap.Add("module_pvp_player", "pvp_player");
		ModuleSwitchedCommad.menuMap.Add("module_pvp_result", "pvp_result");
		ModuleSwitchedCommad.menuMap.Add("module_big_arena", "arena");
		ModuleSwitchedCommad.menuMap.Add("module_small_arena", "arena_small");
		ModuleSwitchedCommad.menuMap.Add("module_arena_lobby", "arena_lobby");
		ModuleSwitchedCommad.menuMap.Add("module_points_dispatch", "level_up");
		ModuleSwitchedCommad.menuMap.Add("MODULE_PVE_RESULT", "pve_result");
		ModuleSwitchedCommad.menuMap.Add("module_gift_box", "giftbox");
		ModuleSwitchedCommad.menuMap.Add("module_faction_desc", "factionDesc");
		ModuleSwitchedCommad.menuMap.Add("module_evolve_sell_card", "upgrade_sell");
		ModuleSwitchedCommad.menuMap.Add("module_evolve_evolve", "upgrade_evolve");
		ModuleSwitchedCommad.menuMap.Add("module_card_enhance", "upgrade_enhance");
		ModuleSwitchedCommad.menuMap.Add("module_versus_anim", "versus");
		ModuleSwitchedCommad.menuMap.Add("module_setting", "settings");
		ModuleSwitchedCommad.menuMap.Add("module_setting_lang", "setting_lang");
		ModuleSwitchedCommad.menuMap.Add("module_castle_marching", "castlesiege_marching");
		ModuleSwitchedCommad.menuMap.Add("module_castle_enter_state", "castle_enter_state");
		ModuleSwitchedCommad.menuMap.Add("module_castle_enter_select_difficulty", "castle_enter_select_difficulty");
		ModuleSwitchedCommad.menuMap.Add("module_achievement", "achievement");
		ModuleSwitchedCommad.menuMap.Add("module_castle_story", "castle_story");
		ModuleSwitchedCommad.menuMap.Add("module_friend_rewards_input", "friend_rewards_input");
		ModuleSwitchedCommad.menuMap.Add("module_friend_rewards_invite", "friend_rewards_invite");
		ModuleSwitchedCommad.menuMap.Add("module_friend_rewards_introduce", "friend_rewards_introduce");
		ModuleSwitchedCommad.menuMap.Add("module_help", "help");
		ModuleSwitchedCommad.menuMap.Add("module_inventory", "private_inventory");
		ModuleSwitchedCommad.menuMap.Add("module_global_inventory", "global_inventory");
		ModuleSwitchedCommad.menuMap.Add("module_subscription_reward", "empty");
		ModuleSwitchedCommad.menuMap.Add("module_evolve_result", "evolve_result");
		ModuleSwitchedCommad.menuMap.Add("module_vip", "empty");
		ModuleSwitchedCommad.abpMap = new Dictionary<string, int>();
		ModuleSwitchedCommad.abpMap.Add("module_home", 0);
		ModuleSwitchedCommad.abpMap.Add("module_player_info", 1);
		ModuleSwitchedCommad.abpMap.Add("module_quest", 1);
		ModuleSwitchedCommad.abpMap.Add("module_questing", 1);
		ModuleSwitchedCommad.abpMap.Add("module_boss_show", 1);
		ModuleSwitchedCommad.abpMap.Add("module_confirm_dialog", 3);
		ModuleSwitchedCommad.abpMap.Add("module_use_item_prompt", 3);
		ModuleSwitchedCommad.abpMap.Add("module_castle_enter_state", 3);
		ModuleSwitchedCommad.abpMap.Add("module_castle_world_map", 1);
		ModuleSwitchedCommad.abpMap.Add("module_castle_marching", 1);
	}

	public override void Execute(INotification notification)
	{
		// The body must be a non-null string, because Dictionary.ContainsKey throws
		// ArgumentNullException on a null key.
		string moduleName = notification.Body as string;
		string menuName = string.Empty;
		if (ModuleSwitchedCommad.menuMap.ContainsKey(moduleName))
		{
			menuName = ModuleSwitchedCommad.menuMap[moduleName];
		}
		// An entry with value 3 matches none of these branches, so no ActiveApBp call is made. For
		// example, module_confirm_dialog keeps whatever state the screen underneath set.
		if (!ModuleSwitchedCommad.abpMap.ContainsKey(moduleName))
		{
			MainContainer.ActiveApBp(false);
		}
		else if (ModuleSwitchedCommad.abpMap[moduleName] == 1)
		{
			MainContainer.ActiveApBp(true);
		}
		else if (ModuleSwitchedCommad.abpMap[moduleName] == 0)
		{
			MainContainer.ActiveApBp(false);
		}
		HDebug.Log(string.Concat(new string[] { "moduleName = ", moduleName, " and menuName =", menuName, "\n" }));
		// Modules missing from menuMap leave menuName empty, so no toolbar notification goes out
		// for them.
		if (!string.IsNullOrEmpty(menuName))
		{
			base.SendNotification("showSideToolBar", menuName);
		}
		// The two dialog modules send no show_chat at all, so chat keeps its current state. Every
		// other module sends exactly one show_chat value.
		switch (moduleName)
		{
			case "module_confirm_dialog":
			case "module_use_item_prompt":
				break;
			case "module_home":
			case "module_quest":
			case "module_questing":
				base.SendNotification("show_chat", true);
				break;
			default:
				base.SendNotification("show_chat", false);
				break;
		}
		// Each of the following switches always sends its notification exactly once, with true
		// only for the listed modules.
		switch (moduleName)
		{
			case "module_home":
			case "module_offertool":
				base.SendNotification("notification_apply_offertool", true);
				break;
			default:
				base.SendNotification("notification_apply_offertool", false);
				break;
		}
		switch (moduleName)
		{
			case "module_begginer_offer":
			case "module_offertool":
			case "module_level_up_anim":
			case "module_daily_quest":
				base.SendNotification("notification_get_interstitial_ads_stat", false);
				break;
			default:
				base.SendNotification("notification_get_interstitial_ads_stat", true);
				break;
		}
		switch (moduleName)
		{
			case "module_home":
				base.SendNotification("notification_daily_quest_show_stat", true);
				break;
			default:
				base.SendNotification("notification_daily_quest_show_stat", false);
				break;
		}
		switch (moduleName)
		{
			case "module_home":
			case "module_vip":
				base.SendNotification("notification_vip_level_up_stat", true);
				break;
			default:
				base.SendNotification("notification_vip_level_up_stat", false);
				break;
		}
		PlayerInfoProxy playerInfoProxy = PlayerInfoProxy.Instance();
		// This runs after the chat switch so that its false wins. For example, module_home sends
		// show_chat true and then false while the story stage is incomplete. It also covers a
		// missing proxy or missing player data.
		if (playerInfoProxy == null || playerInfoProxy.data == null || !FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage))
		{
			base.SendNotification("show_chat", false);
		}
		KbUICursor.ClearCursor();
	}
}
