/*
 * Starts the game from the loading scene with a typed player name and checks that the main scene
 * registers every screen: MainContainer's private panelMap is read by reflection, and each module
 * key in Screens must map to a panel carrying the named view component. It then checks that the
 * first request the client posts is GameService.getURL.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MainSceneTest
{
	/// <summary>
	/// Space-separated module:ViewType pairs; keys are matched character for character against
	/// panelMap, and the type name goes to GetComponent(string), so both halves must be written
	/// exactly.
	/// </summary>
	const string Screens = "module_home:HomePanelView module_gacha:GachaPanelView module_quest:QuestPanelView module_pvp_result:PVPResultViewNew module_evolve_sell_card:SellCardView module_evolve_evolve:CardEvolveView module_evolve_result:EvolveResultView module_begginer_offer:BeginnerOfferView module_privetor_id:KIDView module_chat:KBChatPanel module_kabamid_relogin:KIDReLogin module_questing:QuestingView module_gacha_summary:GachaSummary module_boss_list:BossListPanelView module_deck_manager:DeckManagerPanelView module_card_enhance:EnhanceView module_shop:ShopView module_payment:PaymentPanelView module_setting:SettingView module_boss_fighting:BossFightingPanelView module_card_browser:CardBrowser module_deck_editor:DeckEditPanelView module_card_merge_result:CardMergeResultView module_get_new_card:GetNewCardView module_gacha_ani:GachaAniView module_fte:FTEContextView module_faction:FactionView module_faction_desc:FactionDescView module_story_board:StoryBoardView module_use_item_prompt:UseItemPromptView module_confirm_dialog:ConfirmDialogView module_player_info:PlayerInfoView module_single_input:SingleInputView module_card_detail:CardDetailView module_level_up_anim:LevelUpAnimView module_points_dispatch:PointDispatchView module_points_dispatch_popup:PointDispatchView module_gift_box:GiftBoxView MODULE_PVE_RESULT:PvEResult module_pvp_fighting:PlayerFightingPanelView module_upgrade_card_anim:UpgradeCardAnimView module_versus_anim:VersusAnimView module_download_ota_resource:OTADownloadingView module_arena_lobby:ArenaLobby module_small_arena:SmallArenaView module_help:HelpView module_setting_signUp:SettingSignUpView module_setting_lang:SettingLangView module_app_irater:AppIRater module_login_reward:LoginRewardView show_event_center:EventCenterPanel module_user_ban:UserBanDialogView module_minigame:MiniGameView module_inbox:InboxPanelView module_compose_mail:ComposeMailView module_read_mail:ReadMailView module_read_attachment:ReadAttachMent module_guild_gate:GuildGateView module_guild_join:GuildJoinView model_guild_create:GuildCreateView module_guild_main:GuildMainView module_guild_edit_crest:GuildEditCrestView module_guild_boss:GuildBossView module_guild_boss_result:GuildBossResultView module_chest_gift:ChestGiftView module_common_info:CommonInfoView module_castle_world_map:CastleWorldMapView module_castle_marching:CastleMarchingView module_castle_enter_state:CastleEnterStateView module_castle_enter_select_difficulty:CastleSelectDifficultView module_castle_boss:CastleBossView module_castle_story:CastleStory module_offertool:OfferToolView module_buy_multi_item:BuyMultiItemView module_inventory:InventoryView module_global_inventory:InventoryGlobalView module_friend_rewards:FriendRewardsView module_friend_rewards_introduce:FriendRewardsIntroduceView module_subscription_reward:SubscriptionRewardView module_interstitial_ads:InterstitialAdsView module_ota_texture_dialog:OTATextureDialogView moudle_target_gacha:TargetGachaView module_daily_quest:DailyQuestView module_vip:VIPMainPage module_vip_level_up_anim:VIPLevelUpAnimView";

	[Fact]
	public void MainSceneBuildsTheScreensAndAsksForTheServerURL()
	{
		GameSession game = new GameSession();
		Assert.True(game.Type("LoadingScene/input", "player1"));
		Assert.True(game.Send("LoadingScene", "onEnter"));
		// MainMediator being registered with the facade marks the main scene as built.
		Assert.True(game.RunUntil(() => ApplicationFacade.Instance.RetrieveMediator(MainMediator.NAME) != null));

		// panelMap is a non-public instance field, so it is read by reflection; if the field is
		// not found, GetField returns null and this line throws.
		Dictionary<string, GameObject> panels = (Dictionary<string, GameObject>)typeof(MainContainer)
			.GetField("panelMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MainContainer._instance);
		// An exact count, so an extra registered panel fails here even when every listed pair
		// still passes.
		Assert.Equal(85, panels.Count);
		foreach (string screen in Screens.Split(' '))
		{
			string[] pair = screen.Split(':');
			Assert.True(panels.ContainsKey(pair[0]), pair[0]);
			Assert.NotNull(panels[pair[0]].GetComponent(pair[1]));
		}
		// One frame lets the client post its first request, which must be the first entry of
		// Posted.
		game.Frames(1);
		Assert.Equal("GameService.getURL", GameSession.Server.Posted[0]["action"]);
	}
}
