/*
 * Drives the summon screen and the card browser through a GameSession the way a player would: sign
 * in, open modules from the side bar, tap buttons by scene path, then check both the labels on
 * screen and the server's JSON state. Every test starts from OpenSummon, which can edit
 * GameSession.State before sign-in so the client loads the changed data. Draws append cards to
 * State["cards"], so LastCard and Skip(6) read the newly drawn ones; six cards are there before
 * any draw. Offers appear in item-table rows 0005 to 0009 in the order of
 * State["gacha"]["offers"], so offers[4] is row 0009.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Server;
using UnityEngine;
using Xunit;

/// <summary>Summon (gacha) and the card browser, driven from the start as a player does.</summary>
public class GachaTests
{
	/// <summary>
	/// Scene paths of each screen's root; tests append child names to reach a single label, button
	/// or row.
	/// </summary>
	const string Offers = "MainScene/RootPanel/gachaPanelPrefab(Clone)/itemTable/";
	const string Browser = "MainScene/RootPanel/cardBrowserPrefab(Clone)/";
	const string Summary = "MainScene/RootPanel/gachaSummaryPrefab(Clone)/";
	const string Target = "MainScene/RootPanel/targetGachaViewPrefab(Clone)/";

	/// <summary>
	/// The live server state shared by every helper; writes to it change what the server answers
	/// from then on, and reads see what the server has done.
	/// </summary>
	static JsonObject State
	{
		get { return GameSession.State; }
	}

	/// <summary>A game signed in on the summon screen; change runs on the server's state before sign-in.</summary>
	static GameSession OpenSummon(System.Action change = null)
	{
		GameSession game = new GameSession();
		// The change runs after the session exists but before SignIn, so the data loaded at
		// sign-in already includes it.
		if (change != null) change();
		game.SignIn();
		game.Notify("sideBarClick", "module_gacha");
		// Waits up to 10 seconds for the summon module to be on top; a failed wait fails the test
		// here rather than in a later lookup.
		Assert.True(game.RunUntil(() => game.TopModule == "module_gacha", 10f));
		return game;
	}

	static string Text(GameSession game, string path)
	{
		GameObject go = game.Find(path);
		// Asserting presence first makes a missing label fail with its path instead of a null
		// reference.
		Assert.True(go != null, "not shown: " + path);
		return go.GetComponent<UILabel>().text;
	}

	static bool Shown(GameSession game, string path)
	{
		return game.Find(path) != null;
	}

	static string Name(JsonNode card)
	{
		// Expected card names come from the localized strings under the key card.name.<id> of the
		// card.
		return (string)State["strings"]["context"]["card.name." + card["id"]];
	}

	static JsonNode LastCard()
	{
		// Drawn and reward cards are appended, so the last element is always the newest card.
		JsonArray cards = State["cards"].AsArray();
		return cards[cards.Count - 1];
	}

	static void Open(GameSession game, string module, string button)
	{
		Assert.True(game.Tap(button), "no button " + button);
		Assert.True(game.RunUntil(() => game.TopModule == module, 10f), "not opened: " + module);
		// Runs one more second after the module is on top, before the caller inspects the screen.
		game.Wait(1f);
	}

	[Fact]
	public void SummonScreenListsTheOffers()
	{
		// With the first offer's picture blanked, row 0005 must still show the texture gacha_1.
		GameSession game = OpenSummon(() => State["gacha"]["offers"][0]["pic"] = "");
		game.Wait(2f);

		Assert.Contains(Offers + "0005/adsPic  texture gacha_1", game.Screen());
		Assert.Equal("Premium Summon", Text(game, Offers + "0005/name"));
		Assert.Equal("30", Text(game, Offers + "0005/costAmount0"));
		Assert.Equal(Color.white, game.Find(Offers + "0005/costAmount0").GetComponent<UILabel>().color);
		Assert.True(Shown(game, Offers + "0005/star4"));
		Assert.Equal("Friend Summon", Text(game, Offers + "0006/name"));
		Assert.Equal("100", Text(game, Offers + "0006/costAmount0"));
		Assert.False(Shown(game, Offers + "0006/star3"));
		Assert.Equal("Up to 3 stars", Text(game, Offers + "0006/starDesc"));
		Assert.Contains(Offers + "0007/costIcon0  sprite common_icon_summon_stone", game.Screen());
		Assert.Equal(Color.white, game.Find(Offers + "0007/costAmount0").GetComponent<UILabel>().color);
		Assert.Equal("75", Text(game, Offers + "0008/costAmount0"));
		Assert.Equal("Tier 1/3", Text(game, Offers + "0009/tierLeft/tierLabel"));
		// The tier countdown starts just under 24 hours, so after sign-in and the two-second wait
		// it reads 23:59:5x.
		Assert.StartsWith("23:59:5", Text(game, Offers + "0009/tierLeft/tierCountDown/label"));
		Assert.Contains(Offers + "0009/tierRight/rewardsContainer/tierReward1/reward/cardItem/image  texture 104", game.Screen());
		Assert.False(Shown(game, Offers + "0009/tierRight/rewardsContainer/tierReward2"));
		// Red marks a cost the player cannot pay: the tier offer in row 0009 is out of reach with
		// the starting gems, while rows 0005 and 0007 stay white.
		Assert.Equal(Color.red, game.Find(Offers + "0009/costAmount0").GetComponent<UILabel>().color);
		Assert.False(Shown(game, Offers + "0005/tierLeft"));
		Assert.Equal("200", Text(game, "MainScene/RootPanel/gachaPanelPrefab(Clone)/fpCount"));
		Assert.Equal("1", Text(game, "MainScene/RootPanel/gachaPanelPrefab(Clone)/ticketsCount"));
	}

	[Fact]
	public void DrawOneCard()
	{
		GameSession game = OpenSummon();
		Open(game, "module_card_browser", Offers + "0005/button");
		JsonNode card = LastCard();
		// Premium summon in row 0005 costs 30 gems: starting from 100, one draw leaves 70, and the
		// card count goes from 6 to 7.
		Assert.Equal(70, (int)State["player"]["gems"]);
		Assert.Equal(7, State["cards"].AsArray().Count);
		// The drawn card must be one of these five ids, the pool of the first offer.
		Assert.Contains((int)card["id"], new[] { 1021, 1031, 1041, 1051, 1061 });
		Assert.Equal(Name(card), Text(game, Browser + "lb_name"));
		Assert.Equal("Lv.1", Text(game, Browser + "lb_lv"));
		Assert.Equal(State["strings"]["context"]["card.rare." + card["star"]].ToString(), Text(game, Browser + "lb_rare"));
		Assert.Equal(State["strings"]["context"]["skill.name." + card["skillId"]].ToString(), Text(game, Browser + "lb_skill_name"));
		Assert.Equal(card["HP"].ToString(), Text(game, Browser + "lb_hp"));
		Assert.Equal(card["ATK"].ToString(), Text(game, Browser + "lb_atk"));
		Assert.Equal(card["cost"].ToString(), Text(game, Browser + "lb_cost"));
		// Stars are indexed from zero, so a card with N stars shows star0 to star(N-1) and no
		// starN; for 3 stars, star2 is shown and star3 is not.
		Assert.True(Shown(game, Browser + "go_leftPanel/star" + ((int)card["star"] - 1)));
		Assert.False(Shown(game, Browser + "go_leftPanel/star" + (int)card["star"]));

		Open(game, "module_gacha", Browser + "closeButton");
		// Row 0009 is red at 70 gems, so this tap must not post a second doGacha; it asks
		// PayService.getPayouts instead and the gems stay at 70.
		Assert.True(game.Tap(Offers + "0009/button"));
		game.Wait(1f);
		// Takes the list's lock while scanning it, so a writer that locks the same list cannot add
		// to it mid-scan.
		lock (GameSession.Server.Posted) Assert.Single(GameSession.Server.Posted.FindAll(f => f["action"] == "GachaService.doGacha"));
		Assert.NotNull(GameSession.Posted("PayService.getPayouts"));
		Assert.Equal(70, (int)State["player"]["gems"]);
	}

	static JsonNode TierOffer()
	{
		// The tier offer is the fifth offer, shown in row 0009.
		return State["gacha"]["offers"][4];
	}

	[Fact]
	public void ATierOfferDrawnToItsEndShowsItsRewardsAndItsNextTierCountingToItsEnd()
	{
		GameSession game = OpenSummon(() =>
		{
			State["player"]["gems"] = 300;
			// tierEnd is counted in seconds: 5000 s is 1 h 23 min 20 s, which is why the countdown
			// below starts with 01:23:. The 300 gems make the tier offer affordable.
			TierOffer()["tierEnd"] = GameServer.Now() + 5000;
		});
		Assert.StartsWith("01:23:", Text(game, Offers + "0009/tierLeft/tierCountDown/label"));
		Open(game, "module_card_browser", Offers + "0009/button");
		Open(game, "module_gacha", Browser + "closeButton");

		const string Dialog = "MainScene/RootPanel/gachaPanelPrefab(Clone)/gachas/tierGachaRewardDialogPrefab(Clone)/";
		// The draw finishes the tier and opens its reward dialog; the first reward is the card
		// with texture 105 and the second row counts X 2.
		Assert.Contains(Dialog + "grid/rewardPrefab(Clone)/cardItem/image  texture 105", game.Screen());
		Assert.Equal("X 2", Text(game, Dialog + "grid/rewardPrefab(Clone)#2/qnyLabel"));
		// Ten cards are the 6 held before, the 1 drawn and 3 given by the tier rewards.
		Assert.Equal(10, State["cards"].AsArray().Count);
		Assert.Equal("Tier 2/3", Text(game, Offers + "0009/tierLeft/tierLabel"));
		// After moving on, the row's view data carries the next tier's addRate of 1.
		Assert.Equal(1f, game.Find(Offers + "0009").GetComponent<GachaItemView>().data.addRate);
		// The new tier runs two days, so depending on timing the label shows the full 2d or a few
		// seconds less.
		Assert.Matches("^(2d 00:00:00|1d 23:59:5.)$", Text(game, Offers + "0009/tierLeft/tierCountDown/label"));
		// Moving to tier 2 also switches the offer's gachaId on the server to 6.
		Assert.Equal("6", (string)TierOffer()["gachaId"]);
		Assert.True(game.Tap(Dialog + "closeButton"));
		Assert.False(Shown(game, Dialog));
	}

	[Fact]
	public void ATierMovesOnOnlyAtTheDrawThatReachesItsCount()
	{
		GameSession game = OpenSummon(() =>
		{
			State["player"]["gems"] = 300;
			// With tierDraws = 2 the first draw must leave tier 1 and give no rewards
			// (extraRewards stays null, 7 cards); the second reaches the count, giving 6 + 2 drawn
			// + 3 rewards = 11.
			TierOffer()["tierDraws"] = 2;
		});
		Open(game, "module_card_browser", Offers + "0009/button");
		Open(game, "module_gacha", Browser + "closeButton");
		Assert.Equal("Tier 1/3", Text(game, Offers + "0009/tierLeft/tierLabel"));
		Assert.Equal(7, State["cards"].AsArray().Count);
		Assert.Null(game.Proxy<GachaProxy>(GachaProxy.NAME).extraRewards);

		Open(game, "module_card_browser", Offers + "0009/button");
		Open(game, "module_gacha", Browser + "closeButton");
		Assert.Equal("Tier 2/3", Text(game, Offers + "0009/tierLeft/tierLabel"));
		Assert.Equal(11, State["cards"].AsArray().Count);
	}

	[Fact]
	public void ATicketDrawLowersTheTicketCountAndWithNoneLeftATapOpensTheBuyPrompt()
	{
		GameSession game = OpenSummon();
		Open(game, "module_card_browser", Offers + "0007/button");
		Open(game, "module_gacha", Browser + "closeButton");
		// One ticket is held at the start, so one ticket draw from row 0007 leaves 0.
		Assert.Equal("0", Text(game, "MainScene/RootPanel/gachaPanelPrefab(Clone)/ticketsCount"));

		// With no ticket left the tap opens the buy prompt instead of drawing, so only one doGacha
		// was posted in total.
		Open(game, "module_buy_multi_item", Offers + "0007/button");
		lock (GameSession.Server.Posted) Assert.Single(GameSession.Server.Posted.FindAll(f => f["action"] == "GachaService.doGacha"));
	}

	[Fact]
	public void FriendSummonWithoutFriendPointsSaysSoInWords()
	{
		// Zero friend points against the 100 the friend summon costs leads to a confirm dialog
		// with the message below instead of a draw.
		GameSession game = OpenSummon(() => State["player"]["friendPoint"] = 0);
		Open(game, "module_confirm_dialog", Offers + "0006/button");
		Assert.Equal("Not enough friend points. Friends send them to you.", Text(game, "MainScene/RootPanel/confirmDialogPrefab(Clone)/lb_desc"));
	}

	[Fact]
	public void DrawSeveralCards()
	{
		GameSession game = OpenSummon();

		// Row 0008 draws three cards for 75 gems: 100 - 75 = 25, and the three new cards are those
		// after the first six.
		Open(game, "module_gacha_summary", Offers + "0008/button");
		Assert.Equal(25, (int)State["player"]["gems"]);
		JsonNode[] drawn = State["cards"].AsArray().Skip(6).ToArray();
		Assert.Equal(3, drawn.Length);
		Assert.Equal("3 cards summoned", Text(game, Summary + "topMsg"));
		string screen = game.Screen();
		// Each drawn card gets a slot in the summary list; slot #3 shows the third one's image.
		Assert.Contains(Summary + "cardList/cardPrefab(Clone)#3/image  texture " + drawn[2]["imgID"], screen);
		// The summary details the first drawn card, and its button opens the browser on that same
		// card.
		Assert.Equal(Name(drawn[0]), Text(game, Summary + "cardName"));
		Assert.Equal(drawn[0]["HP"].ToString(), Text(game, Summary + "cardHP"));
		Assert.Equal(drawn[0]["ATK"].ToString(), Text(game, Summary + "cardATK"));

		Open(game, "module_card_browser", Summary + "button");
		Assert.Equal(Name(drawn[0]), Text(game, Browser + "lb_name"));
		// Opening the browser replaces the summary, so its top message is gone.
		Assert.False(Shown(game, Summary + "topMsg"));
	}

	[Fact]
	public void TheSummarysBackEndsTheMultiSummonSoASingleDrawOffersItsRetry()
	{
		// 105 gems cover the 75-gem multi summon and leave 30 for one single draw.
		GameSession game = OpenSummon(() => State["player"]["gems"] = 105);
		Open(game, "module_gacha_summary", Offers + "0008/button");
		// Leaving the summary by the tool bar's back button ends the multi summon; the following
		// single draw then shows the retry panel with 2 retries left.
		Open(game, "module_gacha", "MainScene/toolBarPanel/grid/module_pop_stack_multi_gacha");
		Open(game, "module_card_browser", Offers + "0005/button");
		Assert.Equal("Retries left: 2", Text(game, Browser + "vipRetryPanel/vipRetryCount"));
	}

	[Fact]
	public void RetryADrawnCardWithTheVipTimeOfABoughtPack()
	{
		GameSession game = OpenSummon(() =>
		{
			State["player"]["gems"] = 110;
			// One retry is left today; the VIP pack bought below must first give VIP time, seen as
			// VIPLeftSecs turning positive.
			State["gacha"]["retry"]["left"] = 1;
		});
		const string Buy = "MainScene/RootPanel/vipPrefab(Clone)/TabsContainer/BuyTab/PacksContent/Grid/ItemPrefab(Clone)/BuyButton";
		game.Notify("sideBarClick", "jump_vip");
		Assert.True(game.RunUntil(() => Shown(game, Buy)));
		game.Frames(2);
		Assert.True(game.Tap(Buy));
		Assert.True(game.RunUntil(() => (long)State["player"]["VIPLeftSecs"] > 0));
		game.Notify("sideBarClick", "module_gacha");
		Assert.True(game.RunUntil(() => game.TopModule == "module_gacha", 10f));
		Open(game, "module_card_browser", Offers + "0005/button");
		JsonNode first = LastCard();

		Open(game, "module_confirm_dialog", Browser + "vipRetryPanel/vipRetryButton");
		Assert.Equal("Give " + Name(first) + " back for a new draw?", Text(game, "MainScene/RootPanel/confirmDialogPrefab(Clone)/lb_desc"));
		Assert.Equal("Retry (1/3)", Text(game, "MainScene/RootPanel/confirmDialogPrefab(Clone)/lb_bottomtips"));
		// Confirming gives the first card back and draws again: the count stays at 7, the new card
		// has a different gid, and retries left drop from 1 to 0.
		Open(game, "module_card_browser", "MainScene/RootPanel/confirmDialogPrefab(Clone)/btn_ok");
		JsonNode second = LastCard();
		Assert.NotEqual((int)first["gid"], (int)second["gid"]);
		Assert.Equal(7, State["cards"].AsArray().Count);
		Assert.Equal(0, (int)State["gacha"]["retry"]["left"]);
		Assert.Equal(Name(second), Text(game, Browser + "lb_name"));
		Assert.Equal("Retries left: 0", Text(game, Browser + "vipRetryPanel/vipRetryCount"));

		// At zero retries the same button opens a dialog saying so instead of drawing.
		Open(game, "module_confirm_dialog", Browser + "vipRetryPanel/vipRetryButton");
		Assert.Equal("No retries left today.", Text(game, "MainScene/RootPanel/confirmDialogPrefab(Clone)/lb_desc"));
	}

	[Fact]
	public void RecentDrawsPopup()
	{
		GameSession game = OpenSummon();
		const string Recent = "MainScene/RootPanel/gachaPanelPrefab(Clone)/gachaRecentView/";

		// The recent-draws view lists State["gacha"]["events"] in order; emptying that list and
		// reopening shows the noRecent placeholder and no rows.
		game.Notify("sideBarClick", "module_gacha_event");
		game.Wait(0.5f);
		Assert.Equal("Gareth", Text(game, Recent + "table/eventItemPrefab(Clone)/playerName"));
		Assert.Equal("Lancelot", Text(game, Recent + "table/eventItemPrefab(Clone)/cardName"));
		Assert.Equal("Elaine", Text(game, Recent + "table/eventItemPrefab(Clone)#2/playerName"));
		Assert.False(Shown(game, Recent + "noRecent"));

		Assert.True(game.Tap(Recent + "closeBtn"));
		State["gacha"]["events"] = new JsonArray();
		game.Notify("sideBarClick", "module_gacha_event");
		game.Wait(0.5f);
		Assert.True(Shown(game, Recent + "noRecent"));
		Assert.False(Shown(game, Recent + "table/eventItemPrefab(Clone)"));
	}

	/// <summary>The target card screen of the first offer.</summary>
	static GameSession OpenTarget()
	{
		GameSession game = OpenSummon();
		// Opens the target screen from the target button of the first offer, row 0005.
		Open(game, "moudle_target_gacha", Offers + "0005/targetGachaObj/targetButton");
		return game;
	}

	/// <summary>The cards of the card page in the order it lays them out, left to right, top to bottom.</summary>
	static int[] PageOrder(GameSession game)
	{
		// Only items holding a card count; they are ordered by descending y so upper rows come
		// first, then by x within a row.
		return game.Find(Target + "cardPage/parentScrollPanel").GetComponentsInChildren<UICardPageItem>()
			.Where(item => item.GetInnerData() != null)
			.OrderBy(item => -item.transform.localPosition.y).ThenBy(item => item.transform.localPosition.x)
			.Select(item => item.GetInnerData().id).ToArray();
	}

	[Fact]
	public void PickATargetCard()
	{
		GameSession game = OpenTarget();
		// The first offer's pool has five cards, so the page shows five.
		Assert.Equal(5, PageOrder(game).Length);

		// Choosing the fourth page item makes it the target with doubled chance; after confirming,
		// row 0005 shows that card (texture 103) and x 2, and the next draw posts targetId 1031.
		Assert.True(game.Tap(Target + "cardPage/parentScrollPanel/pageItemPrefab(Clone)#4"));
		Assert.Equal("Chance of this card x2", Text(game, Target + "m_effectLabel"));
		Open(game, "module_gacha", Target + "m_confirmButton");
		Assert.Contains(Offers + "0005/targetGachaObj/targetCard/image  texture 103", game.Screen());
		Assert.Equal("x 2", Text(game, Offers + "0005/targetGachaObj/targetDescLabel3"));

		Open(game, "module_card_browser", Offers + "0005/button");
		Assert.Equal("1031", GameSession.Posted("GachaService.doGacha")["targetId"]);
	}

	[Fact]
	public void ComboDetailMemberAndClose()
	{
		// Pool 2 is replaced by the single card 1011 so the friend summon always draws it; 200
		// friend points less the 100 cost leaves 100.
		GameSession game = OpenSummon(() => State["gacha"]["pools"]["2"] = new JsonArray(1011));
		Open(game, "module_card_browser", Offers + "0006/button");
		Assert.Equal(100, (int)State["player"]["friendPoint"]);
		Assert.Equal("Squire", Text(game, Browser + "lb_name"));

		// Tapping the first combo icon opens its detail with one member card; tapping that card
		// switches the browser to it and closes the detail.
		Assert.True(game.Tap(Browser + "combo0/icon"));
		Assert.Equal("Old Oath", Text(game, Browser + "comboDetail/comboName"));
		Assert.Equal("Squad HP +15%", Text(game, Browser + "comboDetail/comboDesc"));
		Assert.Contains(Browser + "comboDetail/comboCard1/image  texture 102", game.Screen());
		Assert.False(Shown(game, Browser + "comboDetail/comboCard2"));

		Assert.True(game.Tap(Browser + "comboDetail/comboCard1"));
		game.Wait(1f);
		Assert.Equal("module_card_browser", game.TopModule);
		Assert.Equal("Druid Acolyte", Text(game, Browser + "lb_name"));
		Assert.False(Shown(game, Browser + "comboDetail"));

		Open(game, "module_gacha", Browser + "closeButton");
		// Closing the browser removes its labels and returns to the summon screen.
		Assert.False(Shown(game, Browser + "lb_name"));
		Assert.Equal("Friend Summon", Text(game, Offers + "0006/name"));
	}

	[Fact]
	public void LockAndUnlockACard()
	{
		GameSession game = OpenSummon();
		Open(game, "module_card_browser", Offers + "0005/button");
		JsonNode card = LastCard();
		UISprite lockSprite = game.Find(Browser + "lockStatusSprite").GetComponent<UISprite>();
		Assert.False(lockSprite.enabled);

		// Each module_card_lock notify flips the shown card's lock_state between 0 and 1, and the
		// lock sprite's enabled flag follows it.
		game.Notify("sideBarClick", "module_card_lock");
		game.Wait(0.5f);
		Assert.Equal(1, (int)card["lock_state"]);
		Assert.True(lockSprite.enabled);

		game.Notify("sideBarClick", "module_card_lock");
		game.Wait(0.5f);
		Assert.Equal(0, (int)card["lock_state"]);
		Assert.False(lockSprite.enabled);
	}

	[Fact]
	public void SortTheCardPage()
	{
		GameSession game = OpenTarget();
		// Default layout order of the five target cards; sort option 2 swaps 1061 and 1031, and
		// option 3 keeps the order option 2 gave.
		Assert.Equal(new[] { 1051, 1041, 1061, 1031, 1021 }, PageOrder(game));

		game.Notify("sideBarClick", "menu_option_sort_cards");
		Assert.True(game.Tap(Target + "cardPage/sortSelector/optionPanel/option2"));
		Assert.Equal(new[] { 1051, 1041, 1031, 1061, 1021 }, PageOrder(game));
		// Picking an option closes the option panel.
		Assert.False(Shown(game, Target + "cardPage/sortSelector/optionPanel"));

		game.Notify("sideBarClick", "menu_option_sort_cards");
		Assert.True(game.Tap(Target + "cardPage/sortSelector/optionPanel/option3"));
		Assert.Equal(new[] { 1051, 1041, 1031, 1061, 1021 }, PageOrder(game));
	}

	[Fact]
	public void AutoKeepSummonStopsAtWhatThePlayerCanPay()
	{
		// With 60 gems the multi summon shrinks to what can be paid: at 25 gems a card (75 for 3),
		// 60 buys 2 cards for 50, leaving 10, and the card count goes from 6 to 8.
		GameSession game = OpenSummon(() => State["player"]["gems"] = 60);
		Assert.Equal("50", Text(game, Offers + "0008/costAmount0"));
		// The white cost shows the reduced price is treated as affordable.
		Assert.Equal(Color.white, game.Find(Offers + "0008/costAmount0").GetComponent<UILabel>().color);

		Open(game, "module_gacha_summary", Offers + "0008/button");
		Assert.Equal("2 cards summoned", Text(game, Summary + "topMsg"));
		Assert.Equal(10, (int)State["player"]["gems"]);
		Assert.Equal(8, State["cards"].AsArray().Count);
	}
}
