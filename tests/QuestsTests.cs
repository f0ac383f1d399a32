/*
 * Drives a signed-in game session and checks the quest side of the game: achievements, daily
 * quests, the login reward, the event center and its links, system messages, the gift box,
 * GoogleQuestProxy rewards, the mini game, and that no reward pays twice. Each test starts a fresh
 * GameSession and acts through taps, notifications or proxy calls. It then lets frames or seconds
 * run and checks both the screen and the server's JSON state, read through GameSession.State.
 * Request counts come from the server's Posted log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using Server;
using UnityEngine;
using Xunit;

public class QuestsTests
{
	/// <summary>
	/// Scene paths of the module screens. Instantiated prefabs carry the "(Clone)" suffix, so each
	/// path names the live copy, and Find returns null once that screen is closed.
	/// </summary>
	const string Root = "MainScene/RootPanel/";
	const string Achievements = Root + "AchievementView(Clone)";
	const string Daily = Root + "DailyQuestViewPrefab(Clone)";
	const string Dialog = Root + "confirmDialogPrefab(Clone)";
	const string Login = Root + "loginRewardPrefab(Clone)";
	const string Events = Root + "eventCenterPrefab(Clone)";

	/// <summary>
	/// Set by SignIn. Each test builds its own session, so screens and proxies never carry over
	/// between tests.
	/// </summary>
	GameSession game;

	/// <summary>
	/// Reads a section of the quest state the server keeps, so asserts see what was stored and not
	/// only what the screen shows.
	/// </summary>
	static JsonNode Quests(string part)
	{
		return GameSession.State["quests"][part];
	}

	/// <summary>
	/// The int cast throws if the field is missing or not a number, which fails the test at the
	/// read.
	/// </summary>
	static int Player(string field)
	{
		return (int)GameSession.State["player"][field];
	}

	/// <summary>
	/// Counts copies rather than checking presence, so a reward that adds a second copy of a card
	/// already owned reads 2.
	/// </summary>
	static int Owned(int cardId)
	{
		return GameSession.State["cards"].AsArray().Count(c => (int)c["id"] == cardId);
	}

	static int Posts(string action)
	{
		// Locked because the server appends to this list while it answers requests; counting
		// without the lock could read it mid-change.
		lock (GameSession.Server.Posted) return GameSession.Server.Posted.Count(f => f["action"] == action);
	}

	string Text(string path)
	{
		// Fails with the path as the message when the object is gone, so a missing screen reports
		// where it was expected instead of throwing a null reference.
		GameObject go = game.Find(path);
		Assert.True(go != null, path);
		return go.GetComponent<UILabel>().text;
	}

	bool Shows(string path)
	{
		return game.Find(path) != null;
	}

	void SignIn()
	{
		game = new GameSession();
		game.SignIn();
	}

	void Confirm()
	{
		// Presses OK on the live confirm dialog and then gives its follow-up one second to run.
		Assert.True(game.Send(Dialog, "OnOkClick"));
		game.Wait(1);
	}

	[Fact]
	public void AchievementsListInOrderClaimOneAndClose()
	{
		SignIn();
		// Opens through the side-bar notification. The wait needs both the module on top and the
		// title built, since the module can switch before its view is loaded.
		game.Notify("sideBarClick", "module_achievement");
		Assert.True(game.RunUntil(() => game.TopModule == "module_achievement" && Shows(Achievements + "/TopBarPrefab(Clone)/CenterTitle")));
		Assert.Equal("Achievements", Text(Achievements + "/TopBarPrefab(Clone)/CenterTitle"));
		// Claimable, in progress, claimed; "Master Collector" waits for "Collector" and is hidden.
		List<AchievementItemView> rows = game.Find(Achievements + "/ItemsRoot").transform.Cast<Transform>().Select(t => t.GetComponent<AchievementItemView>()).ToList();
		Assert.Equal(new[] { "Deck Builder", "Collector", "Arena Rookie", "First Summon" }, rows.Select(r => r.TitleLabel.text));
		Assert.Equal("3/3", rows[0].ProgressLabel.text);
		Assert.Equal("Put 3 cards in your deck.", rows[0].DescLabel.text);
		Assert.False(rows[1].ClaimButton.isEnabled);
		Assert.True(rows[3].ClaimedMark.activeSelf);

		Assert.True(game.Tap(Achievements + "/ItemsRoot/AchievementItemViewPrefab(Clone)/ClaimButton"));
		game.Wait(0.5f);
		Assert.False(rows[0].ClaimButton.gameObject.activeSelf);
		Assert.True(rows[0].ClaimedMark.activeSelf);
		// The claimed row is index 2 in the server's list, while it is first on screen: the view
		// sorts rows by state, not by server order.
		Assert.True((bool)Quests("achievements")[2]["bClaimed"]);
		// Gems go from the starting 100 to 120, and a second copy of card 1041 arrives.
		Assert.Equal(120, Player("gems"));
		Assert.Equal(2, Owned(1041));

		// Pulled past its end, the list keeps its last row shown.
		int errors = EngineHost.Exceptions.Count;
		// Sets the clip panel 1000 units up, far past the last row, without a drag.
		game.Find(Achievements).GetComponent<AchievementView>().ClipPanel.transform.localPosition = new Vector3(0, 1000, 0);
		game.Frames(2);
		Assert.Equal(errors, EngineHost.Exceptions.Count);
		Assert.True(rows[3].gameObject.activeSelf);
		Assert.False(rows[0].gameObject.activeSelf);

		// Going home also closes the view. The home gem label then reads 120, showing that the
		// claim reached the home panel.
		Assert.True(game.Tap(Achievements + "/TopBarPrefab(Clone)/GoHomeTrigger"));
		game.Wait(0.5f);
		Assert.Equal("module_home", game.TopModule);
		Assert.False(Shows(Achievements));
		Assert.Equal("120", Text(Root + "homePanelPrefab(Clone)/lb_gems"));
	}

	[Fact]
	public void DailyQuestsClaimRefreshAndRunOut()
	{
		SignIn();
		game.Notify("module_daily_quest");
		Assert.True(game.RunUntil(() => game.TopModule == "module_daily_quest" && Shows(Daily)));
		Assert.Equal("Battle Ready", Text(Daily + "/m_missionNameLabel"));
		Assert.Equal("R", Text(Daily + "/m_rarityLabel"));
		Assert.Equal("Win 3 battles (3/3)\n", Text(Daily + "/m_missionGoalLabel"));
		Assert.Equal("Win battles in the arena or on quests.", Text(Daily + "/m_missionDescLabel"));
		Assert.Equal("X 10", Text(Daily + "/m_missionView/reward0/qnyLabel"));
		// One of three swaps is left at the start; after the swap below, the server's refreshCount
		// reads 0.
		Assert.Equal("Swaps left: 1/3", Text(Daily + "/m_swapTimesLabel"));
		// Tab presence is checked both ways, so a missing tab or an extra tab fails.
		Assert.True(Shows(Daily + "/tab2") && !Shows(Daily + "/tab3"));

		// A done mission is swapped once asked.
		Assert.True(game.Tap(Daily + "/m_refreshButton"));
		game.Wait(0.5f);
		Assert.Equal("Swap this mission for another one?", Text(Dialog + "/lb_desc"));
		Confirm();
		// Waits for the new name, because the swap answer arrives after the dialog closes. Mission
		// 104 then fills slot 0.
		Assert.True(game.RunUntil(() => game.TopModule == "module_daily_quest" && Text(Daily + "/m_missionNameLabel") == "Boss Hunter"));
		Assert.Equal("SR", Text(Daily + "/m_rarityLabel"));
		Assert.Equal(0, (int)Quests("daily")["refreshCount"]);
		Assert.Equal(104, (int)Quests("daily")["m_mission"][0]["missionID"]);

		// A claimed mission is not swapped; the dialog closes back to the missions.
		Assert.True(game.Tap(Daily + "/tab2"));
		Assert.True(game.Tap(Daily + "/m_refreshButton"));
		game.Wait(0.5f);
		Assert.Equal("A claimed mission can't be swapped.", Text(Dialog + "/lb_desc"));
		Confirm();
		Assert.True(game.RunUntil(() => game.TopModule == "module_daily_quest"));
		// A mission in progress takes no swap.
		Assert.True(game.Tap(Daily + "/tab1"));
		Assert.Equal("Power Up", Text(Daily + "/m_missionNameLabel"));
		Assert.Equal("C", Text(Daily + "/m_rarityLabel"));
		// Tap reports false: the refresh button takes no tap while the mission is in progress.
		Assert.False(game.Tap(Daily + "/m_refreshButton"));
		// The tabs are one group: a tab shown before shows its mission again on one tap.
		Assert.True(game.Tap(Daily + "/tab0"));
		Assert.Equal("Boss Hunter", Text(Daily + "/m_missionNameLabel"));

		// tab5 is the help tab; it swaps the mission view for the help texture.
		Assert.True(game.Tap(Daily + "/tab5"));
		Assert.Equal("dailyQuestHelpImage", game.Find(Daily + "/m_helpView/m_helpTexture").GetComponent<UITexture>().mainTexture.name);
		Assert.False(Shows(Daily + "/m_missionView"));
		Assert.True(game.Tap(Daily + "/btn_close"));
		game.Wait(0.5f);
		Assert.Equal("module_home", game.TopModule);

		// Reopened, the missions show no swaps left; a swap leads to the VIP intro, whose close comes back.
		game.Notify("module_daily_quest");
		Assert.True(game.RunUntil(() => game.TopModule == "module_daily_quest"));
		// With 0 of 3 swaps left, confirming leads to the VIP module instead of swapping, and
		// mission 104 stays in slot 0.
		Assert.Equal("Swaps left: 0/3", Text(Daily + "/m_swapTimesLabel"));
		Assert.True(game.Tap(Daily + "/m_refreshButton"));
		game.Wait(0.5f);
		Assert.Equal("No swaps left today. VIP members get more swaps.", Text(Dialog + "/lb_desc"));
		Confirm();
		Assert.Equal("module_vip", game.TopModule);
		Assert.Equal(104, (int)Quests("daily")["m_mission"][0]["missionID"]);
		Assert.True(game.Tap(Root + "vipPrefab(Clone)/CloseButton"));
		Assert.True(game.RunUntil(() => game.TopModule == "module_daily_quest"));

		// Claims Boss Hunter in slot 0. This sets claimState to 2 and raises gold from 5100 to
		// 5500.
		Assert.True(game.Tap(Daily + "/m_claimButton"));
		game.Wait(0.5f);
		Assert.Equal("Claimed", Text(Daily + "/m_claimLabel"));
		Assert.Equal(2, (int)Quests("daily")["m_mission"][0]["claimState"]);
		Assert.Equal(5500, Player("gold"));
	}

	[Fact]
	public void TheLoginRewardShowsAfterSignInOnceADayAndItsGoldReachesHome()
	{
		// Signs in by hand instead of through SignIn, because the login reward module is what this
		// test waits for; the 60 second limit covers the whole loading.
		game = new GameSession();
		Assert.True(game.Type("LoadingScene/input", "player1"));
		Assert.True(game.Send("LoadingScene", "onEnter"));
		Assert.True(game.RunUntil(() => game.TopModule == "module_login_reward", 60f));
		// After the wait, the server has marked the reward got and gold reads 5100.
		game.Wait(1.5f);
		Assert.True((bool)Quests("login")["got"]);
		Assert.Equal(5100, Player("gold"));

		List<LoginRewardItem> days = game.Find(Login + "/cardGroup").transform.Cast<Transform>().Select(t => t.GetComponent<LoginRewardItem>()).ToList();
		// Four day cards. Day 1 has the ring and the today label but no check yet, and day 2 has
		// no ring.
		Assert.Equal(4, days.Count);
		Assert.True(days[0].goldenRing.gameObject.activeSelf && days[0].todayLabel.gameObject.activeSelf);
		Assert.False(days[0].getBonusCheck.gameObject.activeSelf || days[1].goldenRing.gameObject.activeSelf);
		Assert.Equal("X 100", days[0].qnyLabel.text);
		Assert.Equal("Lancelot", Text(Login + "/gachaParent/adCardPrefab(Clone)/cardName"));
		Assert.Equal("4 more days to win Lancelot", Text(Login + "/bottomLabel"));
		Assert.Equal("Login reward: day 1", Text(Login + "/titleLabel"));
		// Tomorrow's card reads 2, one past the current day 1.
		Assert.Equal("2", Text(Login + "/detailScreen/tomorrowItem/curDayLabel"));

		Assert.True(game.Tap(Login + "/btn_close"));
		Assert.True(game.RunUntil(() => game.TopModule == "module_home"));
		Assert.Equal("5100", Text(Root + "homePanelPrefab(Clone)/lb_gold"));

		// Home again asks for the reward, which is not shown again that day; from the profile the run shows.
		game.Notify("sideBarClick", "module_home");
		game.Wait(1);
		// Two requests: one after sign-in and one on this return home. The module stays on home
		// because the day's reward is already got.
		Assert.Equal(2, Posts("UserService.getLoginReward"));
		Assert.Equal("module_home", game.TopModule);
		// From the profile the reward screen opens anyway, but it pays nothing: gold stays 5100.
		game.Notify("sideBarClick", "get_login_reward_from_profile");
		Assert.True(game.RunUntil(() => game.TopModule == "module_login_reward"));
		Assert.Equal("4 more days to win Lancelot", Text(Login + "/bottomLabel"));
		Assert.Equal(5100, Player("gold"));
	}

	[Fact]
	public void EventCenterFocusesCloseGoNowAndExpiry()
	{
		SignIn();
		// Makes the first event end two seconds after the server clock, before the list is
		// fetched.
		long end = GameServer.Now() + 2;
		Quests("events")[0]["endTime"] = end;
		// Opens at position id Achievement_1, so the detail shows Achievement Week while the first
		// grid icon is still the festival.
		game.Notify("open_moduld_with_parameter", new OpenModuleWithParameterVO("module_event_center", "Achievement_1"));
		Assert.True(game.RunUntil(() => game.TopModule == "show_event_center" && Shows(Events)));
		Assert.Equal("Achievement Week", Text(Events + "/nameLabel"));
		Assert.Equal("Summon Festival", Text(Events + "/grid/iconPrefab(Clone)/eventName"));

		// Once the festival ends, the next ticks ask for the list again and it drops out.
		while (GameServer.Now() <= end) Thread.Sleep(100);
		// Waits at most 5 seconds for the grid entry suffixed #7 to go. Achievement Week then
		// leads the grid, and the list has been asked for twice: once on open and once after
		// expiry.
		Assert.True(game.RunUntil(() => !Shows(Events + "/grid/iconPrefab(Clone)#7"), 5));
		Assert.Equal("Achievement Week", Text(Events + "/grid/iconPrefab(Clone)/eventName"));
		Assert.Equal(2, Posts("EventCenterService.getEventList"));

		Assert.True(game.Tap(Events + "/closeButton"));
		// Checked right after the tap, without running frames.
		Assert.Equal("module_home", game.TopModule);
		Assert.False(Shows(Events));

		game.Notify("open_moduld_with_parameter", new OpenModuleWithParameterVO("module_event_center", "Achievement_1"));
		Assert.True(game.RunUntil(() => Shows(Events + "/goNowButton")));
		Assert.True(game.Tap(Events + "/goNowButton"));
		// Go now leaves for the achievement module and closes the center.
		Assert.True(game.RunUntil(() => game.TopModule == "module_achievement"));
		Assert.False(Shows(Events));
	}

	/// <summary>Opens the event center at the event of the position id and taps its go now.</summary>
	void GoNow(string posID, string name)
	{
		game.Notify("open_moduld_with_parameter", new OpenModuleWithParameterVO("module_event_center", posID));
		// Waits for the detail name as well as the button, so the tap lands on the requested event
		// and not on one still shown from an earlier open.
		Assert.True(game.RunUntil(() => Shows(Events + "/goNowButton") && Text(Events + "/nameLabel") == name));
		Assert.True(game.Tap(Events + "/goNowButton"));
	}

	[Fact]
	public void EventCenterLinksOpenTheMiniGameTheStoreAtItsPackageVipDailyQuestsAndTheInbox()
	{
		SignIn();
		// Starts listening before the open, so the mini game notification cannot be missed.
		Heard heard = new Heard("module_minigame");
		GoNow("MiniGame_1", "Lucky Wheel");
		Assert.True(game.RunUntil(() => heard.Last("module_minigame") != null));
		// Position id MiniGame_1 is posted as gameId 1.
		Assert.Equal("1", GameSession.Posted("MiniGameService.getMiniGame")["gameId"]);

		// The store opens at the sale's package; only a payment the store approves buys it.
		GoNow("BuyGems_240", "Gem Sale");
		// Waits for item #3's cost to fill, which shows the store data has loaded; the light on
		// that item marks the package the sale opened at.
		Assert.True(game.RunUntil(() => game.TopModule == "module_payment" && Text(Root + "paymentPrefab(Clone)/table/itemPrefab(Clone)#3/cost") != string.Empty));
		Assert.True(Shows(Root + "paymentPrefab(Clone)/table/itemPrefab(Clone)#3/light"));
		game.Frames(2);
		// Approves only the next payment. The purchase then raises gems from 100 to 340, by the
		// 240 of the package.
		PrivetorLab.KPay.KPayMgr.ApproveNextPayment();
		Assert.True(game.Tap(Root + "paymentPrefab(Clone)/btn_buy"));
		Assert.True(game.RunUntil(() => Player("gems") == 340));
		Assert.True(game.Tap(Root + "paymentPrefab(Clone)/btn_close"));

		GoNow("VIP_1", "VIP Club");
		Assert.True(game.RunUntil(() => game.TopModule == "module_vip"));
		Assert.True(game.Tap(Root + "vipPrefab(Clone)/CloseButton"));

		// The daily quests show over home; their own VIP link opens VIP.
		GoNow("DailyQuest_1", "Daily Quests");
		Assert.True(game.RunUntil(() => game.TopModule == "module_daily_quest" && Shows(Daily)));
		Assert.Equal("Battle Ready", Text(Daily + "/m_missionNameLabel"));
		// The daily quests' own btn_buy leads to VIP.
		Assert.True(game.Tap(Daily + "/btn_buy"));
		Assert.True(game.RunUntil(() => game.TopModule == "module_vip"));

		GoNow("Inbox_1", "Notices");
		Assert.True(game.RunUntil(() => game.TopModule == "module_inbox"));
	}

	[Fact]
	public void SystemMessagesAfterTheTutorialAreCached()
	{
		SignIn();
		// Records the replies before the first ask.
		Heard heard = new Heard("msg_sysmsg_reply");
		GameMessageProxy messages = game.Proxy<GameMessageProxy>(GameMessageProxy.NAME);
		messages.getSystemMessage();
		game.Frames(2);
		// Before the tutorial is marked complete, the proxy posts nothing and sends no reply; the
		// two replies counted later come from the two calls after it.
		Assert.Equal(0, Posts("MessageService.getMsg"));

		game.Notify("fte_complete_fte", true);
		messages.getSystemMessage();
		game.Frames(2);
		Assert.Equal(1, Posts("MessageService.getMsg"));
		// The request is flagged ignoreRetry.
		Assert.Equal("true", GameSession.Posted("MessageService.getMsg")["ignoreRetry"]);
		BaseVO first = heard.Last("msg_sysmsg_reply");
		Assert.True(first.success);

		// The third call posts nothing, yet it still replies, handing back the very object of the
		// first reply.
		messages.getSystemMessage();
		game.Frames(2);
		Assert.Equal(1, Posts("MessageService.getMsg"));
		Assert.Equal(2, heard.Got.Count);
		Assert.Same(first, heard.Last("msg_sysmsg_reply"));
	}

	[Fact]
	public void GiftBoxListsAndMovesTheGiftsToThePlayer()
	{
		SignIn();
		Heard heard = new Heard("module_gift_box", "module_gift_box_result");
		GiftBoxProxy box = game.Proxy<GiftBoxProxy>(GiftBoxProxy.NAME);
		box.GetGiftBox();
		game.Frames(2);
		Assert.True(heard.Last("module_gift_box").success);

		box.ClaimItem(1);
		game.Frames(2);
		Assert.True(heard.Last("module_gift_box_result").success);
		// Item 1 adds 30 gems to the starting 100. Both the server and the client proxy read 130,
		// and gifts 2 and 3 remain.
		Assert.Equal(130, Player("gems"));
		Assert.Equal(130, PlayerInfoProxy.GetPlayerInfo().gems);
		Assert.Equal(new[] { 2, 3 }, Quests("gifts").AsArray().Select(g => (int)g["giftGid"]));

		// Claiming the rest empties the list, adds 1000 gold to 5100 and brings a second copy of
		// card 1041.
		box.ClaimAllItem();
		game.Frames(2);
		Assert.Empty(Quests("gifts").AsArray());
		Assert.Equal(6100, PlayerInfoProxy.GetPlayerInfo().gold);
		Assert.Equal(2, Owned(1041));
	}

	[Fact]
	public void GoogleQuestRewardNeedsTheRightSign()
	{
		SignIn();
		GoogleQuestProxy quests = game.Proxy<GoogleQuestProxy>(GoogleQuestProxy.NAME);
		// An empty token request, then a reward request signed from 10002, leave the quest undone
		// and gems at 100.
		quests.GetQuestToken(string.Empty);
		game.Frames(2);
		quests.RequestQuestReward("10002", "quest_1");
		game.Frames(2);
		Assert.False((bool)Quests("google")["quests"]["quest_1"]["done"]);
		Assert.Equal(100, Player("gems"));

		// The token request for quest_1 completes it. The posted clientEncrypt must equal what
		// getClientCrypt makes from 10001 and the quest id, and gems rise by 15.
		quests.GetQuestToken("quest_1");
		game.Frames(4);
		Dictionary<string, string> posted = GameSession.Posted("ThirdPartService.completeQuest");
		Assert.Equal("quest_1", posted["questId"]);
		Assert.Equal(quests.getClientCrypt("10001", "quest_1"), posted["clientEncrypt"]);
		Assert.True((bool)Quests("google")["quests"]["quest_1"]["done"]);
		Assert.Equal(115, PlayerInfoProxy.GetPlayerInfo().gems);
	}

	[Fact]
	public void MiniGamePlaysKeepsAndDismisses()
	{
		SignIn();
		Heard heard = new Heard("module_minigame", "minigame_play", "minigame_receive_reward", "minigame_receive_seed");
		// Opening at position id MiniGame_1 fetches game 1.
		game.Notify("open_moduld_with_parameter", new OpenModuleWithParameterVO("open_minigame", "MiniGame_1"));
		game.Frames(2);
		Assert.Equal("1", GameSession.Posted("MiniGameService.getMiniGame")["gameId"]);
		Assert.True(heard.Last("module_minigame").success);

		MiniGameProxy minigame = game.Proxy<MiniGameProxy>(MiniGameProxy.NAME);
		// Play 2 leaves card 1051 pending on the server until it is kept; keeping it adds one
		// copy.
		minigame.PlayMiniGame(2);
		game.Frames(2);
		Assert.True(heard.Last("minigame_play").success);
		Assert.Equal(1051, (int)Quests("minigames")["1"]["pending"]["card"]["id"]);
		minigame.KeepReward();
		game.Frames(2);
		Assert.True(heard.Last("minigame_receive_reward").success);
		Assert.Equal(1, Owned(1051));

		// Play 0 and then a discard are answered with a seed notification. Nothing stays pending,
		// plays read 0 and gems stay 100.
		minigame.PlayMiniGame(0);
		game.Frames(2);
		minigame.DiscardReward();
		game.Frames(2);
		Assert.True(heard.Last("minigame_receive_seed").success);
		Assert.Null(Quests("minigames")["1"]["pending"]);
		Assert.Equal(0, (int)Quests("minigames")["1"]["plays"]);
		Assert.Equal(100, PlayerInfoProxy.GetPlayerInfo().gems);
	}

	[Fact]
	public void EachRewardIsGivenOnce()
	{
		SignIn();
		// Each slot stays null until its callback runs, so a claim that never answered fails the
		// compare just as a refusal would.
		bool?[] claims = new bool?[2];
		AchievementProxy achievements = game.Proxy<AchievementProxy>(AchievementProxy.NAME);
		achievements.ClaimAchievements(3, vo => claims[0] = vo.success);
		// Frames run between the first and second claim of each reward, so the repeat claims an
		// already paid reward instead of racing the first request.
		game.Frames(2);
		achievements.ClaimAchievements(3, vo => claims[1] = vo.success);
		// Achievement 5 and daily quest 2 are not claimable; the asserts find them still unclaimed
		// at index 4 and index 1.
		achievements.ClaimAchievements(5, vo => { });
		game.Proxy<DailyQuestProxy>(DailyQuestProxy.NAME).ClaimDailyQuest(1);
		game.Frames(2);
		game.Proxy<DailyQuestProxy>(DailyQuestProxy.NAME).ClaimDailyQuest(1);
		game.Proxy<DailyQuestProxy>(DailyQuestProxy.NAME).ClaimDailyQuest(2);
		game.Proxy<GiftBoxProxy>(GiftBoxProxy.NAME).ClaimItem(1);
		game.Frames(2);
		game.Proxy<GiftBoxProxy>(GiftBoxProxy.NAME).ClaimItem(1);
		GoogleQuestProxy google = game.Proxy<GoogleQuestProxy>(GoogleQuestProxy.NAME);
		google.GetQuestToken("quest_1");
		game.Frames(4);
		// The token call already completed the quest, so this correctly signed request must not
		// pay again.
		google.RequestQuestReward("10001", "quest_1");
		game.Frames(2);

		Assert.Equal(new bool?[] { true, false }, claims);
		Assert.False((bool)Quests("achievements")[4]["bClaimed"]);
		Assert.Equal(0, (int)Quests("daily")["m_mission"][1]["claimState"]);
		// The starting 100 gems plus one increment per reward that pays once; gold stays 5100.
		Assert.Equal(100 + 20 + 10 + 30 + 15, Player("gems"));
		Assert.Equal(5100, Player("gold"));
	}
}
