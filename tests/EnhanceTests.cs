/*
 * Exercises the card enhance, evolve, deck editor, shop and inventory screens through a signed-in
 * GameSession, and checks the cost, preview and data rules behind them directly on value objects.
 * UI tests tap, drag or flick page items found by card gid. They then check both the labels and
 * GameSession.State, where a consumed card is no longer listed. The rule tests skip the session:
 * Seed reads sections of data.json beside the test binary, Gds loads its gds section into the
 * GDSProxy singleton, and Cards picks player cards from it.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json.Nodes;
using JsonFx.Json;
using UnityEngine;
using Xunit;

public class EnhanceTests
{
	static JsonObject State
	{
		get { return GameSession.State; }
	}

	/// <summary>
	/// Scans the server's card list. Null means the server no longer holds the gid, which is how
	/// the tests prove a card was consumed.
	/// </summary>
	static JsonNode ServerCard(int gid)
	{
		foreach (JsonNode card in State["cards"].AsArray())
		{
			if ((int)card["gid"] == gid) return card;
		}
		return null;
	}

	/// <summary>
	/// Items without data are skipped, so empty slots never match. Null means the screen does not
	/// offer that card.
	/// </summary>
	static UICardPageItem PageCard(Component view, int gid)
	{
		foreach (UICardPageItem item in view.GetComponentsInChildren<UICardPageItem>())
		{
			if (item.GetInnerData() != null && item.GetInnerData().gid == gid) return item;
		}
		return null;
	}

	/// <summary>
	/// Asserts the tap hit something, then runs a frame so the handler's changes show.
	/// </summary>
	static void Tap(GameSession game, Component c)
	{
		Assert.True(UICamera.Tap(c.gameObject));
		game.Frames(1);
	}

	/// <summary>A fast flick of the finger on the item (to the left brings a card in, to the right takes it out).</summary>
	static void Flick(GameSession game, Component item, float dx)
	{
		// Press, drag and release come with no frames between, so the whole distance counts as one
		// movement. The two frames after let the slot update.
		item.SendMessage("OnPress", true);
		item.SendMessage("OnDrag", new Vector2(dx, 0));
		item.SendMessage("OnPress", false);
		game.Frames(2);
	}

	/// <summary>The item dragged onto the target by a finger, a frame a step, as the player's drag command does.</summary>
	static void Drag(GameSession game, Component item, GameObject target)
	{
		// The drag yields once per step, and one frame per step paces it like a finger; two more
		// frames let the drop settle. A null enumerator means the drag could not start.
		IEnumerator steps = UICamera.Drag(item.gameObject, target);
		Assert.NotNull(steps);
		while (steps.MoveNext()) game.Frames(1);
		game.Frames(2);
	}

	static string Label(string path)
	{
		return Program.FindPath(path).GetComponent<UILabel>().text;
	}

	/// <summary>Signs in and taps the side bar's button of the module.</summary>
	static GameSession Open(string module)
	{
		GameSession game = new GameSession();
		game.SignIn();
		game.Notify("sideBarClick", module);
		// One second of game time lets the module's data arrive and its view open before the test
		// reads it.
		game.Wait(1);
		return game;
	}

	/// <summary>
	/// Tapping gid 5 makes it the leader, and gids 2 and 6 become its feeders. The 268 gold matches
	/// the cost test's 200 + 20 + 24 + 24 for the same cards. Saving plays the upgrade animation,
	/// whose tap opens the merge result. The server then holds the leader at level 25 with both
	/// feeders gone.
	/// </summary>
	[Fact]
	public void EnhanceFeedsTwoCardsToTheLeaderAndShowsTheResult()
	{
		GameSession game = Open("module_card_enhance");
		Assert.Equal("module_card_enhance", game.TopModule);
		EnhanceView view = MainContainer._instance.EnhanceViewObj;
		Tap(game, PageCard(view, 5));
		Assert.Null(PageCard(view, 1));
		Tap(game, PageCard(view, 2));
		Tap(game, PageCard(view, 6));
		game.Wait(1);
		Assert.Equal("268", view.lb_costGold.text);
		Assert.Equal("25", view.lb_newLevel.text);
		Assert.Equal("+2055", view.NewCardInfo.lb_HP.text);

		game.Notify("sideBarClick", "save_merge");
		game.Wait(1);
		Assert.Equal("module_upgrade_card_anim", game.TopModule);
		CardMergeResultView result = MainContainer._instance.cardMergeResultPanel;
		Assert.Equal(new[] { "2", "25", "992", "3047", "324", "799" }, new[] { result.originLevel.text, result.finalLevel.text, result.originLife.text, result.finalLife.text, result.originAttack.text, result.finalAttack.text });
		Assert.Equal(5460f / 6250f, result.expBar.sliderValue, 4);
		Assert.True(game.Tap("MainScene/RootPanel/upgradeCardAnimPrefab(Clone)"));
		Assert.Equal("module_card_merge_result", game.TopModule);

		Assert.Equal(25, (int)ServerCard(5)["level"]);
		Assert.Null(ServerCard(2));
		Assert.Null(ServerCard(6));
		Assert.Equal(5100 - 268, (int)State["player"]["gold"]);
	}

	[Fact]
	public void EvolveRefusesAPartyCardThenTurnsThePairIntoTheNextCard()
	{
		GameSession game = Open("module_evolve_evolve");
		CardEvolveView view = MainContainer._instance.CardEvolveView;
		// Card 1 is in a party, so dragging it in as card 2's partner opens the refusal dialog.
		// After OK, a right flick takes card 2 back out of the base slot.
		Drag(game, PageCard(view, 2), view.PreviewPart);
		Drag(game, PageCard(view, 1), view.PreviewPart);
		Assert.Equal("This card is in a party.", Label("MainScene/RootPanel/confirmDialogPrefab(Clone)/lb_desc"));
		Assert.True(game.Tap("MainScene/RootPanel/confirmDialogPrefab(Clone)/btn_ok"));
		Flick(game, view.BaseCard.GetSlot(0), 100);

		// With the party card as the base instead, a left flick brings card 2 in. The 615 gold is
		// the evolve cost test's 500 + 100 + 15 for cards 1 and 2, shown in white.
		Drag(game, PageCard(view, 1), view.PreviewPart);
		Flick(game, PageCard(view, 2), -100);
		game.Wait(1);
		Assert.Equal("615", view.lb_costGold.text);
		Assert.Equal(Color.white, view.lb_costGold.color);
		Assert.Equal("516", Label("MainScene/RootPanel/CardEvolvePrefab(Clone)/PreviewPart/lb_HP"));
		Assert.Equal("170", Label("MainScene/RootPanel/CardEvolvePrefab(Clone)/PreviewPart/lb_ATK"));
		Assert.True(game.Tap("MainScene/RootPanel/CardEvolvePrefab(Clone)/EvolveTrigger"));
		Assert.True(game.Tap("MainScene/RootPanel/CardEvolvePrefab(Clone)/ConfirmDialog/ContinueButton"));
		game.Wait(1);

		// Evolving consumes both cards into the new gid 7, card id 1012, which takes card 1's
		// place at the head of the deck.
		Assert.Equal("module_evolve_result", game.TopModule);
		Assert.Equal(7, MainContainer._instance.evolveResultView.newCard.mData.gid);
		Assert.Equal("516", MainContainer._instance.evolveResultView.lb_HP.text);
		Assert.Null(PageCard(view, 1));
		Assert.Null(PageCard(view, 2));
		Assert.Null(ServerCard(1));
		Assert.Null(ServerCard(2));
		Assert.Equal(1012, (int)ServerCard(7)["id"]);
		Assert.Equal(516, (int)ServerCard(7)["HP"]);
		Assert.Equal("[7,3,4]", State["deck"].ToJsonString());
		Assert.Equal(5100 - 615, (int)State["player"]["gold"]);
	}

	/// <summary>
	/// Tapping a card on the evolve page opens its browser. The merge button there opens enhance
	/// with that card already the leader, so it is not offered as a feeder.
	/// </summary>
	[Fact]
	public void ACardsEnhanceOpensTheEnhanceScreenWithThatCardAsTheLeader()
	{
		GameSession game = Open("module_evolve_evolve");
		Tap(game, PageCard(MainContainer._instance.CardEvolveView, 3));
		Assert.True(game.RunUntil(() => game.TopModule == "module_card_browser"));
		Assert.True(game.Tap("MainScene/toolBarPanel/grid/menu_option_merge_with_hero"));
		Assert.True(game.RunUntil(() => game.TopModule == "module_card_enhance"));

		EnhanceView view = MainContainer._instance.EnhanceViewObj;
		Assert.Equal(3, view.BaseCard.GetSlot(0).data.gid);
		Assert.Null(PageCard(view, 3));
		Tap(game, PageCard(view, 6));
		game.Wait(1);
		Assert.NotEqual("-", view.lb_costGold.text);
	}

	/// <summary>
	/// The level-up screen shows the level with the AP change as +2 and the points change as +3.
	/// Tapping it opens the points popup with the 3 points to spend.
	/// </summary>
	[Fact]
	public void LevelUpScreenClosesIntoThePointsPopup()
	{
		GameSession game = new GameSession();
		game.SignIn();
		PlayerInfo info = PlayerInfoProxy.GetPlayerInfo();
		info.level = 6;
		info.points = 3;
		info.levelup = new LevelUpVO { pointsChange = 3, APChange = 2 };
		game.Notify("module_level_up_anim", info);
		Assert.Equal("module_level_up_anim", game.TopModule);
		LevelUpAnimView view = MainContainer._instance.levelUpAnimPanel;
		Assert.Equal(new[] { "6", "+2", "+3" }, new[] { view.levelLabel.text, view.APLabel.text, view.pointsLabel.text });
		Tap(game, view);
		Assert.Equal("module_points_dispatch_popup", game.TopModule);
		Assert.Equal("3", MainContainer._instance.pointDispatchPopUpPanel.pointsLabel.text);
	}

	/// <summary>
	/// Switching squads refills the same three slot views: squad 2 holds 5 and 6 and leaves the
	/// third slot empty. The fifth sort option, option4, brings gid 1 to the top of the picker, and
	/// back returns home.
	/// </summary>
	[Fact]
	public void DeckEditorShowsASquadSwitchesSortsAndGoesBack()
	{
		GameSession game = Open("module_deck_manager");
		game.Notify("showDeckEditor", 0);
		Assert.Equal("module_deck_editor", game.TopModule);
		DeckEditPanelView view = MainContainer._instance.deckEditPanel;
		List<DeckColumnItemView> slots = view.GetComponentInChildren<DeckColumnView>().GetItems();
		Assert.Equal(new[] { 1, 3, 4 }, new[] { slots[0].data.gid, slots[1].data.gid, slots[2].data.gid });

		game.Notify("sideBarClick", "menu_option_deck_editor_switch");
		Assert.Equal("2", view.squadLabel.text);
		Assert.Equal(new[] { 5, 6 }, new[] { slots[0].data.gid, slots[1].data.gid });
		Assert.Null(slots[2].data);

		game.Notify("sideBarClick", "menu_option_deck_editor_sort");
		Assert.True(game.Tap("MainScene/RootPanel/deckEditPrefab(Clone)/CardPickerPrefab(Clone)/sortSelector/optionPanel/option4"));
		Assert.Equal(1, view.picker.PingFirstItem().GetComponent<UICardPageItem>().GetInnerData().gid);

		game.Notify("sideBarClick", "menu_option_deck_editor_back");
		Assert.Equal("module_home", game.TopModule);
	}

	/// <summary>
	/// The #3 row holds item 4, the summon ticket. Buying one raises its count to 2 and takes 30 of
	/// the 100 gems. Using item 1 then adds 2 BP, from 5 to 7, and the first row's count label
	/// follows.
	/// </summary>
	[Fact]
	public void ShopBuysAnItemAndUsingOneChangesTheCounts()
	{
		GameSession game = Open("module_shop");
		Assert.Equal("module_shop", game.TopModule);
		string row = "MainScene/RootPanel/shopPrefab(Clone)/grid/itemPrefab(Clone)#3/";
		Assert.Equal("Summon ticket", Label(row + "nameLabel"));
		Assert.True(game.Tap(row + "buyButton"));
		game.Wait(1);
		ItemProxy items = game.Proxy<ItemProxy>(ItemProxy.NAME);
		Assert.Equal(2, items.GetItemCount(4));
		Assert.Equal("x2", Label(row + "countLabel"));
		Assert.Equal(2, (int)State["items"]["4"]["itemCount"]);
		Assert.Equal(70, (int)State["player"]["gems"]);

		items.UseItem(1);
		game.Wait(1);
		Assert.Equal(0, items.GetItemCount(1));
		Assert.Equal("x0", Label("MainScene/RootPanel/shopPrefab(Clone)/grid/itemPrefab(Clone)/countLabel"));
		Assert.Equal(0, (int)State["items"]["1"]["itemCount"]);
		Assert.Equal(7, (int)State["player"]["curBP"]);
	}

	/// <summary>
	/// Each inventory call posts to its service, and the answer updates both the server state and
	/// the proxy's counts. Collecting item 3 brings it to 3. Collecting everything brings it to 4,
	/// adds card 1041 as the newest gid and empties the vault. Using item 1 adds 2 BP, as in the
	/// shop, and the unlock opens a second page.
	/// </summary>
	[Fact]
	public void TheInventoryCallsAreAnsweredFromThePlayersItemsAndVault()
	{
		GameSession game = new GameSession();
		game.SignIn();
		ItemProxy items = game.Proxy<ItemProxy>(ItemProxy.NAME);
		items.OpenInventory();
		game.Wait(0.5f);
		Assert.NotNull(GameSession.Posted("ItemService.getPrivateInventoryEx"));
		items.OpenInventory(1);
		game.Wait(0.5f);
		Assert.NotNull(GameSession.Posted("PackService.getCardVault"));

		items.CollectGlobalInventoryItem(1, 3, 1);
		game.Wait(0.5f);
		Assert.Equal(3, (int)State["items"]["3"]["itemCount"]);
		Assert.Equal(3, items.GetItemCount(3));
		items.CollectAllGlobalInventoryItems();
		game.Wait(0.5f);
		Assert.Equal(4, (int)State["items"]["3"]["itemCount"]);
		Assert.Equal(4, items.GetItemCount(3));
		// nextGid - 1 is the last gid handed out, so this is the card the vault just gave.
		Assert.Equal(1041, (int)ServerCard((int)State["nextGid"] - 1)["id"]);
		Assert.Empty(State["vault"].AsArray());

		items.UseInventoryItem(1);
		game.Wait(0.5f);
		Assert.Equal(0, (int)State["items"]["1"]["itemCount"]);
		Assert.Equal(7, (int)State["player"]["curBP"]);
		items.UnlockNewPage();
		game.Wait(0.5f);
		Assert.Equal(2, (int)State["inventoryPages"]["open"]);
	}

	/// <summary>
	/// Pages are preset to 3 open before sign-in, and the unlock leaves them at 3. After collecting
	/// the page, item 3 counts 2, the vault still holds both entries and the card list stays at 6.
	/// </summary>
	[Fact]
	public void TheVaultGivesNoMoreThanItHoldsAndPagesStopAtTheirMax()
	{
		GameSession game = new GameSession();
		State["inventoryPages"]["open"] = 3;
		game.SignIn();
		ItemProxy items = game.Proxy<ItemProxy>(ItemProxy.NAME);
		items.CollectGlobalInventoryPage("2_1041:0:1,1_3:0:3");
		items.UnlockNewPage();
		game.Wait(0.5f);
		Assert.Equal(2, items.GetItemCount(3));
		Assert.Equal(2, State["vault"].AsArray().Count);
		Assert.Equal(6, State["cards"].AsArray().Count);
		Assert.Equal(3, (int)State["inventoryPages"]["open"]);
	}

	/// <summary>A part of the server's data file, as the game reads it.</summary>
	static T Seed<T>(string path)
	{
		JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "data.json")));
		// Each slash-separated key steps one level down. A missing key leaves null, and the next
		// step throws.
		foreach (string key in path.Split('/')) data = data[key];
		// The node is written back to text so that JsonFx builds the game's own types from it.
		return JsonReader.Deserialize<T>(data.ToJsonString());
	}

	/// <summary>
	/// Each call reloads the table from the file into the shared singleton, undoing edits such as
	/// the specialEnhance entry set in the preview test.
	/// </summary>
	static GDSProxy Gds()
	{
		GDSProxy gds = GDSProxy.Instance;
		gds.gdsVO = Seed<GDSVO>("gds/context");
		return gds;
	}

	/// <summary>
	/// No gids gives every card. Otherwise the file's order is kept, not the order of the
	/// arguments.
	/// </summary>
	static List<DeckItemVO> Cards(params int[] gids)
	{
		List<DeckItemVO> cards = new List<DeckItemVO>(Seed<DeckItemVO[]>("cards"));
		return gids.Length == 0 ? cards : cards.FindAll(c => System.Array.IndexOf(gids, c.gid) >= 0);
	}

	[Fact]
	public void EnhanceAndEvolveCostsAddTheTablesPrices()
	{
		GDSProxy gds = Gds();
		Assert.Equal(200 + 20 + 24 + 24, gds.CalcEnhanceCost(Cards(5)[0], Cards(2, 6)));
		DeckItemVO sixStar = new DeckItemVO { star = 6, level = 2 };
		Assert.Equal(50 + 10 + 16, gds.CalcEnhanceCost(new DeckItemVO { star = 1, level = 1 }, new List<DeckItemVO> { sixStar }));
		Assert.Equal(500 + 100 + 15, gds.calcEvolveCost(Cards(1)[0], Cards(2)[0]));
	}

	/// <summary>
	/// The preview works on a copy, so the leader stays at level 2. Feeding card 6 to card 2 stops
	/// at level 10 with exp and EXP both 1. A specialEnhance entry for 1061 with addLvl 2 then
	/// lifts the leader from 2 to 4 with no exp left.
	/// </summary>
	[Fact]
	public void EnhancePreviewLevelsUpUntilTheExperienceRunsOutOrTheMaxLevel()
	{
		GDSProxy gds = Gds();
		DeckItemVO leader = Cards(5)[0];
		DeckItemVO after = gds.CalcEnhancedPreview(leader, Cards(2));
		Assert.Equal(new[] { 13, 960, 3250, 1697, 499 }, new[] { after.level, after.exp, after.EXP, after.HP, after.ATK });
		Assert.Equal(2, leader.level);

		after = gds.CalcEnhancedPreview(Cards(2)[0], Cards(6));
		Assert.Equal(new[] { 10, 1, 1, 488 }, new[] { after.level, after.exp, after.EXP, after.HP });

		gds.gdsVO.specialEnhance["1061"] = new GDS_SpecialEnhanceVO { addLvl = 2 };
		after = gds.CalcEnhancedPreview(leader, Cards(6));
		Assert.Equal(new[] { 4, 0 }, new[] { after.level, after.exp });
	}

	[Fact]
	public void DeckItemBonusIsTenPercentAtMaxLevelAndFiveBelow()
	{
		List<DeckItemVO> cards = Cards(1, 2);
		Assert.Equal(new[] { 48, 14 }, new[] { cards[0].getBonusHP(), cards[0].getBonusATK() });
		Assert.Equal(new[] { 17, 5 }, new[] { cards[1].getBonusHP(), cards[1].getBonusATK() });
	}

	/// <summary>
	/// Parse leaves profile null on bad JSON. Check then pads or trims to nProfile options, 3 for
	/// the first object, which leaves nProfile unset. It also fills missing deck slots with -1, up
	/// to index 11 at least. The second object keeps nProfile 2, so its rebuild after bad JSON also
	/// has 2 options.
	/// </summary>
	[Fact]
	public void DeckProfileParseAndCheckKeepExactlyTheSquadsOpen()
	{
		DeckProfileVO vo = new DeckProfileVO { profileStr = "{\"options\":[{\"name\":\"a\",\"deck\":[5,6]}]}" };
		vo.Parse();
		vo.Check();
		Assert.Equal(3, vo.profile.options.Count);
		Assert.Equal(new[] { 5, 6 }, vo.profile.options[0].deck);
		Assert.Equal(-1, vo.profile.options[2].deck[11]);

		vo = new DeckProfileVO { profileStr = "{\"options\":[{},{},{},{},{}]}", nProfile = 2 };
		vo.Parse();
		vo.Check();
		Assert.Equal(2, vo.profile.options.Count);

		vo.profileStr = "not json";
		vo.Parse();
		Assert.Null(vo.profile);
		vo.Check();
		Assert.Equal(2, vo.profile.options.Count);
	}

	/// <summary>
	/// allCards and cardsInDeck are static and stay set for later use in the process. With deck
	/// cards 1, 3 and 4, the feeders are the rest: 2, 5 and 6. The false variants narrow heroes to
	/// 1, 2, 3 and feeders to 2 alone.
	/// </summary>
	[Fact]
	public void MergeProxyOffersHeroesByStarAndFeedersOutsideTheDeck()
	{
		MergeProxy merge = new MergeProxy();
		MergeProxy.allCards = Cards();
		MergeProxy.cardsInDeck = new[] { 1, 3, 4 };
		Assert.Equal(6, merge.GetHeroCards().Count);
		Assert.Equal(new[] { 1, 2, 3 }, merge.GetHeroCards(false).ConvertAll(c => c.gid));
		Assert.Equal(new[] { 2, 5, 6 }, merge.GetTrashCards().ConvertAll(c => c.gid));
		Assert.Equal(new[] { 2 }, merge.GetTrashCards(false).ConvertAll(c => c.gid));
		Assert.True(merge.IsCardInParty(3));
		Assert.False(merge.IsCardInParty(2));
	}

	/// <summary>
	/// The method is non-public, so the test calls it by reflection. Only type 1 goods are added,
	/// counted by subtype, and the type 2 entry is dropped. A second call adds to the first, 2 + 3
	/// = 5.
	/// </summary>
	[Fact]
	public void PrivateInventoryAddsNormalItemsBySubtype()
	{
		ItemProxy items = new ItemProxy();
		MethodInfo add = typeof(ItemProxy).GetMethod("AddPrivateInventoryItems", BindingFlags.Instance | BindingFlags.NonPublic);
		add.Invoke(items, new object[] { new[] { new CommonGoodsVO { type = 1, subtype = 4, count = 2 }, new CommonGoodsVO { type = 2, subtype = 9, count = 1 } } });
		Assert.Equal(2, items.GetItemCount(4));
		Assert.Null(items.FindItem(9));
		add.Invoke(items, new object[] { new[] { new CommonGoodsVO { type = 1, subtype = 4, count = 3 }, new CommonGoodsVO { type = 1, subtype = 3, count = 1 } } });
		Assert.Equal(5, items.GetItemCount(4));
		Assert.Equal(1, items.GetItemCount(3));
	}
}
