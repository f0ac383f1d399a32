/*
 * Drives a signed-in game through its guild boss, versus, boss and arena screens, and checks both
 * the labels it draws and the server state it leaves. Each test builds a GameSession and signs in,
 * then fires notes, taps or proxy calls and lets frames or game time pass before reading labels
 * found by scene path. GameSession.State is the server's JSON, shared by test and game. Edits made
 * to it between construction and SignIn shape the player who signs in. Later edits show once a
 * screen asks the server again, as the home side-bar tap does.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Server;
using UnityEngine;
using Xunit;

public class BattleTests
{
	const string Root = "MainScene/RootPanel/";
	const string Boss = Root + "guildBossPrefab(Clone)";
	const string Result = Root + "guildBossResultPrefab(Clone)";
	const string Versus = Root + "versusAnimPrefab(Clone)";
	const string Dialog = Root + "confirmDialogPrefab(Clone)";
	const string Bar = Root + "homePanelPrefab(Clone)/aBP";

	/// <summary>
	/// The indexer gives the live node, so assigning into it changes what the server answers next.
	/// </summary>
	static JsonNode State(string key)
	{
		return GameSession.State[key];
	}

	/// <summary>
	/// Find gives null for a path not in the scene, so this throws a null reference there rather
	/// than failing an assert.
	/// </summary>
	static string Text(GameSession game, string path)
	{
		return game.Find(path).GetComponent<UILabel>().text;
	}

	static GuildBossProxy Raids(GameSession game)
	{
		return game.Proxy<GuildBossProxy>("GuildBossProxy");
	}

	/// <summary>
	/// Unleashing boss 1 pushes the guild boss module with the card's name, full HP and two fight
	/// options. Viewing the raid then puts the result module on top and removes the boss panel from
	/// the scene.
	/// </summary>
	[Fact]
	public void UnleashedBossShowsOnTheGuildBossScreenAndAnOverRaidOpensItsResult()
	{
		GameSession game = new GameSession();
		game.SignIn();
		Raids(game).UnleashBoss(new GuildBossVO { bossId = 1 });
		// Three frames let the unleash note reach the screen and lay out its labels before they
		// are read.
		game.Frames(3);

		Assert.Equal("module_guild_boss", game.TopModule);
		Assert.Equal((string)State("strings")["context"]["card.name.1051"], Text(game, Boss + "/go_boss/lb_bossName"));
		Assert.Equal("1200/1200", Text(game, Boss + "/go_boss/lb_bossHP"));
		Assert.Equal("13", Text(game, Boss + "/childTable/child0"));
		Assert.Equal("5", Text(game, Boss + "/childTable/child1"));
		// The server's raid at index 1 starts at the same 1200 HP the label shows.
		Assert.Equal(1200, (int)State("guildBoss")["raids"][1]["HP"]);

		Raids(game).ViewBoss(1);
		game.Frames(3);
		Assert.Equal("module_guild_boss_result", game.TopModule);
		Assert.Null(game.Find(Boss));
		Assert.Equal("guild.boss.result_win", Text(game, Result + "/battleResult"));
	}

	/// <summary>
	/// Option 0 shows 13, above the 10 BP maximum the bar shows, so tapping it only opens the tip
	/// and posts no battle. Option 1 asks 5, the player's whole BP, and its fight plays round by
	/// round.
	/// </summary>
	[Fact]
	public void GuildBossFightPlaysItsRecordRoundByRoundToVictoryAndTooLittleBPShowsTheTip()
	{
		GameSession game = new GameSession();
		game.SignIn();
		Raids(game).UnleashBoss(new GuildBossVO { bossId = 1 });
		game.Frames(3);

		game.Tap(Boss + "/childTable/child0");
		Assert.Equal("module_confirm_dialog", game.TopModule);
		Assert.Equal("Your deck costs more BP than you can hold.", Text(game, Dialog + "/lb_desc"));
		Assert.Null(GameSession.Posted("GuildService.battle"));
		game.Tap(Dialog + "/btn_ok");

		game.Tap(Boss + "/childTable/child1");
		string squad = Boss + "/armyForce/armyPrefab(Clone)";
		// RunUntil reports whether the condition came true, so Assert.True fails the test instead
		// of letting a missing round pass.
		Assert.True(game.RunUntil(() => game.Find(Boss + "/bossForce/lb_bossHP") != null && Text(game, Boss + "/bossForce/lb_bossHP") == "579"));
		// Each round changes one side only: the squad still has 1727 when the boss first drops to
		// 579, and the boss keeps 579 while the squad then falls to 1327.
		Assert.Equal("1727", Text(game, squad + "/lb_hp"));
		Assert.True(game.RunUntil(() => Text(game, squad + "/lb_hp") == "1327"));
		Assert.Equal("579", Text(game, Boss + "/bossForce/lb_bossHP"));
		// The win can take many rounds, hence the wider limit. At the win the boss shows 0, the
		// squad's attack label keeps its last number, and the defeat panel never appears.
		Assert.True(game.RunUntil(() => game.Find(Boss + "/go_win") != null, 40));
		Assert.Equal("0", Text(game, Boss + "/bossForce/lb_bossHP"));
		Assert.Equal("539", Text(game, squad + "/aniAtk/lb_number"));
		Assert.Null(game.Find(Boss + "/go_defeat"));

		// All 5 BP were spent. The raid's record for the player is a list holding one fight, worth
		// the whole 1200 HP.
		Assert.Equal(0, (int)State("player")["curBP"]);
		JsonNode raid = State("guildBoss")["raids"][1];
		Assert.Equal(0, (int)raid["HP"]);
		Assert.Equal("[1200]", raid["fights"]["Arthur"].ToJsonString());
	}

	/// <summary>
	/// Setting endTime to now before sign-in makes raid 0 finished, so viewing it opens the result
	/// screen with its reward groups and the Roll button.
	/// </summary>
	[Fact]
	public void GuildBossResultListsTheMembersByGroupAndRollsTheDieOnce()
	{
		GameSession game = new GameSession();
		State("guildBoss")["raids"][0]["endTime"] = GameServer.Now();
		game.SignIn();
		Raids(game).ViewBoss(1);
		game.Frames(3);

		string groups = Result + "/groupList/table/GuildBossResultGroupView(Clone)";
		Assert.Equal("guild.boss.rewardGroup_1", Text(game, groups + "/groupName"));
		Assert.Equal("Lancelot", Text(game, groups + "/memberList/table/GuildBossResultMemberView(Clone)/name"));
		Assert.Equal("57", Text(game, groups + "/memberList/table/GuildBossResultMemberView(Clone)/rollNum"));
		// The #2 and #3 suffixes pick the second and third group views of the same clone name. The
		// player sits in the second group with rank 2 and a reward item, and the third group's
		// member has rank -1.
		string me = groups + "#2/memberList/table/GuildBossResultMemberView(Clone)";
		Assert.Equal("Arthur", Text(game, me + "/name"));
		Assert.Equal("800", Text(game, me + "/performance"));
		Assert.Equal("2", Text(game, me + "/rank"));
		Assert.NotNull(game.Find(me + "/rewardsList/table/itemPrefab(Clone)"));
		Assert.Equal("Percival", Text(game, groups + "#3/memberList/table/GuildBossResultMemberView(Clone)/name"));
		Assert.Equal("-1", Text(game, groups + "#3/memberList/table/GuildBossResultMemberView(Clone)/rank"));
		Assert.Equal("guild.boss.rewardGroup_2", Text(game, Result + "/myRewardGroup"));
		Assert.Equal("Roll", Text(game, Result + "/buttonTxt"));
		// No roll number object is shown until the player has rolled.
		Assert.Null(game.Find(Result + "/rollNumObj"));

		// The first OnRoll posts one roll and stores a value from 1 to 100 under the player's
		// name. That value then shows in the header and in the player's row, and the button turns
		// to View all.
		game.Send(Result, "OnRoll");
		game.Frames(3);
		int rolled = (int)State("guildBoss")["raids"][0]["rolls"]["Arthur"];
		Assert.InRange(rolled, 1, 100);
		Assert.Equal(rolled.ToString(), Text(game, Result + "/rollNum"));
		Assert.Equal(rolled.ToString(), Text(game, me + "/rollNum"));
		Assert.Equal("View all", Text(game, Result + "/buttonTxt"));

		// A second OnRoll posts viewResult instead of another roll, so the stored value never
		// changes once rolled.
		game.Send(Result, "OnRoll");
		game.Frames(3);
		Assert.Equal("GuildService.viewResult", GameSession.Server.Posted[GameSession.Server.Posted.Count - 1]["action"]);
		Assert.Single(GameSession.Server.Posted.FindAll(f => f["action"] == "GuildService.roll"));
		Assert.Equal(rolled, (int)State("guildBoss")["raids"][0]["rolls"]["Arthur"]);
	}

	/// <summary>The match-up that the arena screen hands the versus screen: the leader against the rival's first card.</summary>
	static VersusVO ArenaMatch(GameSession game, int rivalIndex)
	{
		JsonNode rival = State("guildBoss")["rivals"][rivalIndex];
		JsonNode card = State("gds")["context"]["card"][rival["deck"][0].ToString()];
		// The rival set on the proxy is what the battle button later charges. The tests below show
		// rival 0 costing gold, rival 2 arena tickets and rival 1 more gems than the player has.
		game.Proxy<VersusProxy>("VersusProxy").rival = new ArenaRivalItemVO { uid = (string)rival["uid"], costType = (int)rival["costType"], costValue = (int)rival["costValue"] };
		// Self fills only the first of its three combo slots, and the rival's slots are all null.
		// That is why leftTeam0 exists and rightTeam0 does not in the first versus test.
		return new VersusVO
		{
			self = new VersusSideVO { hero = new DeckItemVO { id = 1011, imgID = 101, ATK = 148, HP = 488, borderType = 1 }, selfCombos = new ComboItemVO[][] { new[] { new ComboItemVO { skill = 2 } }, null, null } },
			rival = new VersusSideVO { uid = (string)rival["uid"], hero = new DeckItemVO { id = (int)card["id"], imgID = (int)card["imgID"], ATK = (int)card["ATK"], HP = (int)card["HP"], borderType = (int)card["borderType"] }, selfCombos = new ComboItemVO[3][] },
			playerInfo = PlayerInfoProxy.GetPlayerInfo()
		};
	}

	/// <summary>
	/// The left side comes from self and the right from the rival's card. Entering battle first
	/// charges the rival's price, here gold from 5100 down to 4600, then opens the PvP fight.
	/// </summary>
	[Fact]
	public void VersusScreenShowsBothSidesThenTakesTheRivalsGoldAndPlaysTheFight()
	{
		GameSession game = new GameSession();
		game.SignIn();
		game.Notify("module_versus_anim", ArenaMatch(game, 0));

		Assert.Equal("module_versus_anim", game.TopModule);
		Assert.Equal("Arthur", Text(game, Versus + "/LeftName"));
		Assert.Equal("148", Text(game, Versus + "/leftATK"));
		Assert.Equal((string)State("strings")["context"]["card.name.1041"], Text(game, Versus + "/RightName"));
		Assert.Equal("300", Text(game, Versus + "/rightATK"));
		Assert.Equal("900", Text(game, Versus + "/rightHP"));
		Assert.NotNull(game.Find(Versus + "/leftTeam0/combo0"));
		Assert.Null(game.Find(Versus + "/rightTeam0"));

		game.Notify("menu_option_enter_battle");
		// The charge and the battle call are answered over several frames, so the test waits for
		// the PvP module rather than checking at once.
		Assert.True(game.RunUntil(() => game.TopModule == "module_pvp_fighting", 5));
		Assert.Equal("20001", GameSession.Posted("PVPService.battle")["uid"]);
		Assert.Equal(4600, (int)State("player")["gold"]);
		string fight = Root + "playerFightingPrefab(Clone)";
		Assert.Equal("1727", Text(game, fight + "/ArmyForce/armyPrefab(Clone)/lb_hp"));
		Assert.Equal("2850", Text(game, fight + "/EnemyForce/armyPrefab(Clone)/lb_hp"));
	}

	/// <summary>
	/// Null combo arrays on both sides draw no team rows rather than failing. Rival 2's price comes
	/// out of item 3, whose count ends at 1, and gold stays at its starting 5100.
	/// </summary>
	[Fact]
	public void VersusBattleButtonTakesTheArenaTicketsItsRivalAsks()
	{
		GameSession game = new GameSession();
		game.SignIn();
		VersusVO match = ArenaMatch(game, 2);
		match.self.selfCombos = null;
		match.rival.selfCombos = null;
		game.Notify("module_versus_anim", match);
		Assert.Null(game.Find(Versus + "/leftTeam0"));

		game.Notify("menu_option_enter_battle");
		Assert.True(game.RunUntil(() => game.TopModule == "module_pvp_fighting", 5));
		Assert.Equal(1, (int)State("items")["3"]["itemCount"]);
		Assert.Equal(5100, (int)State("player")["gold"]);
	}

	/// <summary>
	/// Rival 1 asks more gems than the player's 100. The button therefore asks the pay service for
	/// payouts, posts no battle and leaves the gems untouched.
	/// </summary>
	[Fact]
	public void VersusBattleButtonShortOfGemsOpensThePaymentAndRetreatPops()
	{
		GameSession game = new GameSession();
		game.SignIn();
		game.Notify("module_versus_anim", ArenaMatch(game, 1));

		game.Notify("menu_option_enter_battle");
		game.Wait(2);
		Assert.NotNull(GameSession.Posted("PayService.getPayouts"));
		Assert.Null(GameSession.Posted("PVPService.battle"));
		Assert.Equal(100, (int)State("player")["gems"]);

		// popModuleStack closes the payment and leaves the versus screen on top.
		// module_versus_stack then returns home and removes the versus panel.
		game.Notify("popModuleStack");
		Assert.Equal("module_versus_anim", game.TopModule);
		game.Notify("module_versus_stack");
		Assert.Equal("module_home", game.TopModule);
		Assert.Null(game.Find(Versus));
	}

	/// <summary>Shows the versus screen for the data's first boss, whose fight asks 5 BP.</summary>
	static void BossMatch(GameSession game)
	{
		JsonNode boss = State("guildBoss")["pveBosses"][0];
		BossItemVO vo = new BossItemVO { battleId = (int)boss["battleId"], bossId = 11, cardId = 1041, cardImgID = 104, ATK = 250, HP = 900, mutate = 3, downCount = "3600", downCountInt = 3600, source = "quest", finder = 10001 };
		// The self side is reused from the arena match. costLimit 5 is the BP the boss fight takes
		// from the player.
		game.Notify("module_versus_anim", new VersusVO { self = ArenaMatch(game, 0).self, boss = vo, costLimit = 5, playerInfo = PlayerInfoProxy.GetPlayerInfo() });
	}

	/// <summary>
	/// Entering the boss fight posts the battle id of the data's first boss. It also spends all 5
	/// BP the player signs in with, and opens the fight at the boss's 900 HP.
	/// </summary>
	[Fact]
	public void VersusBossCountsItsTimeDownThenTakesTheBPItsLimitAsksAndFights()
	{
		GameSession game = new GameSession();
		game.SignIn();
		BossMatch(game);

		// Before the multiplier shows, ATK is shown divided by mutate: 250 / 3 truncates to 83.
		// After 3.5 seconds the label reads x3 with the full 250.
		Assert.Equal("83", Text(game, Versus + "/rightATK"));
		Assert.Equal("boss.name.11", Text(game, Versus + "/RightName"));
		game.Wait(3.5f);
		Assert.Equal("x3", Text(game, Versus + "/multiTimes"));
		Assert.Equal("250", Text(game, Versus + "/rightATK"));
		Assert.Equal("59:58", Text(game, Versus + "/leftTime"));

		game.Notify("menu_option_enter_battle");
		Assert.True(game.RunUntil(() => game.TopModule == "module_boss_fighting", 5));
		Assert.Equal("501", GameSession.Posted("BossService.battle")["battleId"]);
		Assert.Equal(0, (int)State("player")["curBP"]);
		Assert.Equal("900", Text(game, Root + "bossFightingPrefab(Clone)/BossForce/lb_bossHP"));
	}

	/// <summary>
	/// With 2 BP against a cost of 5, the fight opens the use-item prompt for the BP potion. Using
	/// it takes item 1's count to 0 and raises BP from 2 to 4.
	/// </summary>
	[Fact]
	public void ABossFightShortOfBPOffersItem1WhichRestoresBP()
	{
		GameSession game = new GameSession();
		State("player")["curBP"] = 2;
		State("player")["totalCost"] = 8;
		game.SignIn();
		BossMatch(game);
		game.Notify("menu_option_enter_battle");
		Assert.True(game.RunUntil(() => game.TopModule == "module_use_item_prompt", 5));
		Assert.Equal("BP potion", Text(game, Root + "useItemPromptPrefab(Clone)/lb_name"));
		Assert.True(game.Tap(Root + "useItemPromptPrefab(Clone)/btn_use"));
		game.Wait(1);
		Assert.Equal(0, (int)State("items")["1"]["itemCount"]);
		Assert.Equal(4, (int)State("player")["curBP"]);
	}

	/// <summary>
	/// A BP timestamp far in the past fills BP only to its max of 10 on the next home refresh and
	/// hides the countdown. Spending 5 from full then starts a fresh interval, so about 60 seconds
	/// remain; 59 allows for a tick already passed.
	/// </summary>
	[Fact]
	public void RecoveryStopsAtTheMaxAndABPSpentThereWaitsAWholeInterval()
	{
		GameSession game = new GameSession();
		game.SignIn();
		State("recovery")["BP"] = GameServer.Now() - 100000;
		game.Notify("sideBarClick", "module_home");
		Assert.True(game.RunUntil(() => Text(game, Bar + "/lb_bp") == "10/10", 5));
		Assert.Equal(0, PlayerInfoProxy.GetPlayerInfo().recoverBP);
		game.Frames(1);
		Assert.Null(game.Find(Bar + "/countdown_bp_obj"));

		BossMatch(game);
		game.Notify("menu_option_enter_battle");
		Assert.True(game.RunUntil(() => game.TopModule == "module_boss_fighting", 5));
		Assert.Equal(5, (int)State("player")["curBP"]);
		Assert.InRange(PlayerInfoProxy.GetPlayerInfo().recoverBP, 59, 60);
	}

	/// <summary>
	/// BP regains one point a minute of game time. From 5/10 the countdown passes 00:29, and about
	/// 30 seconds later BP reaches 6 and the countdown restarts at 00:59.
	/// </summary>
	[Fact]
	public void BPBarCountsDownWithGameTimeAndItsTapAsksForAnItemOrSaysItIsFull()
	{
		GameSession game = new GameSession();
		game.SignIn();
		// Heard collects every later note of the listed names, keeping each one's name and body.
		Heard heard = new Heard("module_use_item_prompt");
		Assert.Equal("5/10", Text(game, Bar + "/lb_bp"));
		Assert.True(game.RunUntil(() => Text(game, Bar + "/countdown_bp_obj/countdown_bp") == "00:29", 12));
		Assert.True(game.RunUntil(() => Text(game, Bar + "/lb_bp") == "6/10", 31));
		Assert.Equal("00:59", Text(game, Bar + "/countdown_bp_obj/countdown_bp"));

		// Below the max, tapping the BP icon sends one use-item prompt for one STAT_BP. At the max
		// it sends none, and the confirm dialog says BP is full instead.
		game.Tap(Bar + "/objBP");
		UseItemConfirmationVO prompt = Assert.Single(heard.Got).Body as UseItemConfirmationVO;
		Assert.Equal(UserProperty.AssetType.STAT_BP, prompt.itemId);
		Assert.Equal(1, prompt.count);

		State("player")["curBP"] = 10;
		game.Notify("sideBarClick", "module_home");
		game.Frames(2);
		Assert.Equal("10/10", Text(game, Bar + "/lb_bp"));
		game.Tap(Bar + "/objBP");
		Assert.Single(heard.Got);
		Assert.Equal("Your BP is full.", Text(game, Dialog + "/lb_desc"));
	}

	/// <summary>
	/// The first arena's countdown is cut to 3 before sign-in so it runs out inside the test. There
	/// is no expire note after 2.5 seconds and one after 3.5. That note also sets status 2 and
	/// count 0 on the very VO the lobby note carried.
	/// </summary>
	[Fact]
	public void ArenaEntryCountsDownAndExpiresAndItsDetailBlinksTheUnmetRequirements()
	{
		GameSession game = new GameSession();
		State("guildBoss")["arena"]["children"][0]["downCount"] = 3;
		game.SignIn();
		Heard heard = new Heard("module_arena_lobby", "pvp_lobby_entrance_expire_update");
		game.Notify("sideBarClick", "module_pvp");
		game.Frames(2);
		SmallArenaVO arena = (heard.Got[0].Body as BigArenaVO).children[0];

		// The entrance and detail views are built by hand from empty objects, wiring only the
		// labels these checks read.
		GameObject go = new GameObject("entrance");
		ArenaEntrance entrance = go.AddComponent<ArenaEntrance>();
		entrance.lb_name = Label(go, "lb_name");
		entrance.lb_downcount = Label(go, "lb_downcount");
		entrance.lb_playerCount = Label(go, "lb_playerCount");
		entrance.SetContent(arena);
		Assert.Equal("Bronze Hall", entrance.lb_name.text);
		Assert.Equal("0d 00:01", entrance.lb_downcount.text);
		Assert.Equal("128", entrance.lb_playerCount.text);
		game.Wait(2.5f);
		Assert.Single(heard.Got);
		game.Wait(1);
		Assert.Equal("pvp_lobby_entrance_expire_update", heard.Got[1].Name);
		Assert.Equal(2, arena.arenaStatus);
		Assert.Equal(0, arena.downCount);

		GameObject popup = new GameObject("detail");
		ArenaDetail detail = popup.AddComponent<ArenaDetail>();
		detail.title = Label(popup, "title");
		detail.arenaReqLabelPrefab = Label(popup, "req");
		detail.dragPanelContent = new GameObject("content");
		detail.dragPanelContent.transform.parent = popup.transform;
		detail.setContent(arena);
		detail.show();
		// A requirement line counts as blinking when its TweenAlpha is enabled. After show and two
		// frames, only the cost line blinks.
		game.Frames(2);
		List<string> lines = new List<string>();
		foreach (UILabel line in detail.dragPanelContent.GetComponentsInChildren<UILabel>())
		{
			TweenAlpha blink = line.GetComponent<TweenAlpha>();
			lines.Add(line.text + (blink != null && blink.enabled ? " (blinks)" : ""));
		}
		Assert.Equal(new[] { "Arena.req.level", "Arena.req.cost (blinks)", "Arena.req.clan.camelot", "Open to all knights." }, lines);
		Assert.Equal("arena.details.title", detail.title.text);
	}

	/// <summary>
	/// Covers four parts of the fight views in one session: ATK changes undone by AttackClearup,
	/// lasted effects kept by priority, the fighter chosen for a round, and the clamp on boss HP.
	/// </summary>
	[Fact]
	public void ArmiesKeepLastedEffectsByPriorityUndoATKChangesFocusBySquadNameAndBossHPStaysInRange()
	{
		GameSession game = new GameSession();
		game.SignIn();
		ArmyForce force = MainContainer._instance.guildBossView.armyForce;
		Army[] armies = force.GetComponentsInChildren<Army>(true);
		Army army = armies[0];
		army.SetContent(new ArmyVO { cards = new[] { new ArmyCardVO { id = 1011 } }, status = new ArmyPowerVO { ATK = 100, maxATK = 100, HP = 500, maxHP = 500 } }, new ArmyComboVO[0]);

		// A -150 change on 100 ATK shows 0, not -50, and in red. AttackClearup then restores the
		// 100 in white.
		army.PlayAniSkill(new PkSkill { skill = 7, skillDetail = new PkSkillDetail { ATK = -150 } });
		Assert.Equal(0, army.aniAtk.number);
		Assert.Equal(Color.red, army.aniAtk.lb_number.color);
		army.AttackClearup();
		Assert.Equal(100, army.aniAtk.number);
		Assert.Equal(Color.white, army.aniAtk.lb_number.color);

		// Three Enrage effects lasting 2 rounds: priority 1 with +30 shows 130, and priority 0
		// with +50 does not replace it. Priority 2 with +50 does replace it, showing 150 in green.
		// The first clearup keeps 150 for its second round, and the second drops it to 100 and
		// empties the list.
		int[] priorities = { 1, 0, 2 };
		int[] atks = { 30, 50, 50 };
		int[] shown = { 130, 130, 150 };
		for (int i = 0; i < 3; i++)
		{
			army.PlayAniSkill(new PkSkill { skill = 8, subType = "Enrage", priority = priorities[i], skillDetail = new PkSkillDetail(), lastSkillDetail = new PKSkillLastedDetail { RoundATK = atks[i], lastRound = 2 } });
			Assert.Equal(shown[i], army.aniAtk.number);
		}
		Assert.Equal(Color.green, army.aniAtk.lb_number.color);
		army.AttackClearup();
		Assert.Equal(150, army.aniAtk.number);
		army.AttackClearup();
		Assert.Equal(100, army.aniAtk.number);
		Assert.Empty(army.GetLastedAffectList());

		// The fighter comes from the attacking self squad, or from the defending squad when the
		// boss attacks. squad3 gives index 2 and squad2 index 1, while an empty or unknown name
		// falls back to 0.
		string[] names = { "squad3", "squad2", "", "squad9" };
		int[] indexes = { 2, 1, 0, 0 };
		for (int i = 0; i < names.Length; i++)
		{
			force.Prepare(i == 0 ? new PkRound { attackTeam = "self", attackSquad = names[i] } : new PkRound { attackTeam = "boss", defendSquad = names[i] });
			Assert.Equal(indexes[i], force.GetFighter().mIndex);
		}
		// Focusing squad 0 moves it forward at scale 1.35 and sends the other two back at 0.825.
		// Three decimals of tolerance absorb float error.
		force.FocusOn(0);
		float[] xs = { -265.75f, 81.375f, 347.125f };
		float[] scales = { 1.35f, 0.825f, 0.825f };
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(xs[i], armies[i].GetComponent<TweenPosition>().to.x, 3);
			Assert.Equal(scales[i], armies[i].GetComponent<TweenScale>().to.x, 3);
		}

		// UpdateHP adds its change to lastHp and keeps the result within 0 to maxHp: 100 - 250
		// gives 0, and 0 + 5000 gives 900.
		BossForce boss = (BossForce)MainContainer._instance.bossFightingPanel.guest;
		boss.maxHp = 900;
		boss.lastHp = 100;
		boss.UpdateHP(-250);
		Assert.Equal(0f, boss.lastHp);
		Assert.Equal("0", boss.lb_bossHP.text);
		boss.UpdateHP(5000);
		Assert.Equal(900f, boss.lastHp);
		Assert.Equal("900", boss.lb_bossHP.text);
	}

	[Fact]
	public void BarFormatsItsTimesAndCountsRecoveredPointsUpToTheMax()
	{
		GameSession game = new GameSession();
		game.SignIn();
		// Hours appear only when there are any: 3725 s is 1 h 2 min 5 s, written 01:02:05, while
		// 65 s is 01:05.
		Assert.Equal("01:02:05", ABP.ComputeTimeString(3725));
		Assert.Equal("01:05", ABP.ComputeTimeString(65));
		Assert.Equal("00:05", ABP.ComputeTimeString(5));

		// The first AP point is 1 s away, then one comes every 2 s. So 5.5 s bring points at 1, 3
		// and 5 s for 23/30, with 1.5 s left shown as 00:01. BP reaches 10/10 after 2 s, and the
		// full bar hides its countdown.
		PlayerInfoProxy.Instance().data = new PlayerInfo { curAP = 20, maxAP = 30, recoverAP = 1, recoverAPSpeed = 2, curBP = 9, maxBP = 10, recoverBP = 2, recoverBPSpeed = 60 };
		ABP bar = game.Find(Bar).GetComponent<ABP>();
		bar.SetContent();
		game.Wait(5.5f);
		Assert.Equal("23/30", bar.lb_ap.text);
		Assert.Equal("00:01", bar.countdown_ap.text);
		Assert.Equal("10/10", bar.lb_bp.text);
		Assert.False(bar.countdown_bp_obj.activeSelf);

		// The AP timer's redraw counts BP too, but no further than the max.
		PlayerInfoProxy.Instance().data = new PlayerInfo { curAP = 20, maxAP = 30, recoverAP = 1, recoverAPSpeed = 60, curBP = 9, maxBP = 10, recoverBP = 2, recoverBPSpeed = 20 };
		bar.SetContent();
		game.Wait(45);
		Assert.Equal("10/10", bar.lb_bp.text);
	}

	/// <summary>
	/// Needs no session. An empty requirement list is met and not forbidden, while one locked
	/// requirement makes the arena fail the check and count as forbidden.
	/// </summary>
	[Fact]
	public void ArenaMeetsItsRequirementsUnlessOneIsLockedAndCountsItsCollectedMightRewards()
	{
		SmallArenaVO arena = new SmallArenaVO { points = 150, rank = 3, limit = new ArenaReqVO[0] };
		Assert.True(ArenaDetail.checkMeetsRequirement(arena));
		Assert.False(arena.isForbidden());
		arena.limit = new[] { new ArenaReqVO { type = "Level" }, new ArenaReqVO { type = "Cost", locked = true } };
		Assert.False(ArenaDetail.checkMeetsRequirement(arena));
		Assert.True(arena.isForbidden());

		// With 150 points, the might rewards at 100 and 150 count as collected and the one at 300
		// does not, 2 of 3. Rank 3 lies within 1 to 10, but the second rank reward's unset
		// highRank of 0 leaves no range, so only the first is marked.
		ArenaRewardVO[] might = { new ArenaRewardVO { points = 100, ratingName = "C" }, new ArenaRewardVO { points = 300, ratingName = "B" }, new ArenaRewardVO { points = 150, ratingName = "B+" } };
		ArenaRewardVO[] rank = { new ArenaRewardVO { lowRank = 1, highRank = 10 }, new ArenaRewardVO { lowRank = 1 } };
		arena.rewards = new AllRewardsVO { might = might, rank = rank };
		arena.FixData();
		Assert.Equal(2, arena.GetCollectedNum());
		Assert.Equal(3, arena.GetTotalNum());
		Assert.Equal("C", arena.rewardStatus);
		Assert.True(rank[0].bRankHere);
		Assert.False(rank[1].bRankHere);
	}

	/// <summary>
	/// Builds a child label under the parent, for views whose labels these tests wire by hand.
	/// </summary>
	static UILabel Label(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<UILabel>();
	}
}
