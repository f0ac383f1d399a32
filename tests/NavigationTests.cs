/*
 * Drives the signed-in game through its module stack, side bar, touch locks and hint labels, and
 * checks what each step leaves on screen. Each test starts from Home(), then sends notifications,
 * taps scene paths or presses Escape. It reads the outcome through the one shared MainContainer
 * instance: which panels are active, which side bar buttons Bar() lists, and which module
 * GameSession reports on top. Because every assertion reads the state left by the calls before it,
 * the order of steps within a test matters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NavigationTests
{
	/// <summary>
	/// The home side bar as Bar() returns it: space-separated, in the grid's child order. Tests
	/// compare whole strings, so a reordered, added or hidden button breaks every match against
	/// this constant.
	/// </summary>
	const string HomeMenu = "module_quest module_gacha module_deck_manager module_card_enhance module_shop module_pvp module_guild";

	static MainContainer Main
	{
		get { return MainContainer._instance; }
	}

	/// <summary>
	/// The two frames let home and its side bar be built before a test reads them.
	/// </summary>
	static GameSession Home()
	{
		GameSession game = new GameSession();
		game.SignIn();
		game.Frames(2);
		return game;
	}

	/// <summary>The buttons the side bar shows, by name.</summary>
	static string Bar()
	{
		// Only buttons active in the hierarchy count, so a button hidden by tag or by a module
		// switch drops out. A bar with no active button yields the empty string.
		List<string> names = new List<string>();
		foreach (Transform b in Main.toolBarPanel.grid.transform)
		{
			if (b.gameObject.activeInHierarchy) names.Add(b.name);
		}
		return string.Join(" ", names);
	}

	/// <summary>
	/// Scene path of a side bar button by its object name, for Tap or Find.
	/// </summary>
	static string Button(string key)
	{
		return "MainScene/toolBarPanel/grid/" + key;
	}

	/// <summary>
	/// Every push in these tests uses this same three-string payload: the module name followed by
	/// two "False" flags.
	/// </summary>
	static void Push(GameSession game, string module)
	{
		game.Notify("pushModuleStack", new[] { module, "False", "False" });
	}

	static bool Shown(MonoBehaviour panel)
	{
		return panel.gameObject.activeInHierarchy;
	}

	/// <summary>
	/// The two frames let the Escape press be handled and the screen it leads to settle before the
	/// caller asserts.
	/// </summary>
	static void Back(GameSession game)
	{
		EngineHost.PressKey(KeyCode.Escape);
		game.Frames(2);
	}

	/// <summary>
	/// On the settings screen the bar shrinks to the lone back button, and tapping it restores home
	/// with the full menu. A plain tap on the gacha button posts the gacha request with
	/// focusGachaId "-1". The parameterised open tested later sets the given id instead.
	/// </summary>
	[Fact]
	public void SideBarOnHomeShowsTheHomeMenuAndItsTapsOpenScreens()
	{
		GameSession game = Home();
		Assert.Equal(HomeMenu, Bar());
		Assert.Contains("toolBarPanel/grid/module_gacha/label  label \"Summon\"", game.Screen());

		Push(game, "module_setting");
		Assert.True(Shown(Main.settingView));
		Assert.False(Shown(Main.homePanel));
		Assert.Equal("module_pop_stack", Bar());
		Assert.Contains("toolBarPanel/grid/module_pop_stack/label  label \"Back\"", game.Screen());
		Assert.True(game.Tap(Button("module_pop_stack")));
		Assert.Equal("module_home", game.TopModule);
		Assert.True(Shown(Main.homePanel));
		Assert.False(Shown(Main.settingView));
		Assert.Equal(HomeMenu, Bar());

		Assert.True(game.Tap(Button("module_gacha")));
		game.Frames(2);
		Assert.NotNull(GameSession.Posted("GachaService.getGacha"));
		Assert.Equal("-1", game.Proxy<GachaProxy>("GachaProxy").focusGachaId);
	}

	[Fact]
	public void ModuleStackShowsTheScreenOnTopWithItsMenuAndBars()
	{
		GameSession game = Home();
		// The AP/BP bar starts hidden on home; ModuleSwitchSetsTheMenuAndTheApBpBar shows which
		// switches turn it on.
		Assert.False(Main.apBp.gameObject.activeSelf);
		Push(game, "module_evolve_sell_card");
		Assert.True(Shown(Main.sellCardView));
		Assert.False(Shown(Main.homePanel));
		// The sell-card screen brings the upgrade menu: upgradeBack followed by the other two
		// upgrade screens.
		Assert.Equal("upgradeBack module_card_enhance module_evolve_evolve", Bar());

		// The confirm dialog comes with its bottom: the screen beneath stays shown, and the bars stay.
		game.Notify("showConfirmation", new ConfirmationVO("sure?", "Tip", 3, null, false));
		Assert.Equal("module_confirm_dialog", game.TopModule);
		Assert.True(Shown(Main.confirmDialogPanel));
		Assert.True(Shown(Main.sellCardView));
		Assert.Equal("upgradeBack module_card_enhance module_evolve_evolve", Bar());
		// A bare pop removes only the dialog, and the sell-card screen was never hidden, so it
		// stays shown.
		game.Notify("popModuleStack");
		Assert.False(Shown(Main.confirmDialogPanel));
		Assert.True(Shown(Main.sellCardView));

		// The upgrade screens' back pops past the upgrade screens beneath the top.
		Push(game, "module_setting");
		Assert.False(Shown(Main.sellCardView));
		Assert.True(game.Tap(Button("module_pop_stack")));
		Assert.True(Shown(Main.sellCardView));
		// Pushed again so that a non-upgrade screen is on top when upgradeBack is clicked. It
		// still pops settings and the sell-card screen together, straight down to home.
		Push(game, "module_setting");
		game.Notify("sideBarClick", "upgradeBack");
		Assert.Equal("module_home", game.TopModule);
		Assert.True(Shown(Main.homePanel));
		Assert.False(Shown(Main.settingView));
		Assert.Equal(HomeMenu, Bar());

		// A pop that does not show the next leaves nothing shown; a clear empties the stack.
		Push(game, "module_evolve_sell_card");
		// With false the pop still takes the sell-card screen off, so home is on top, but its
		// panel is left hidden.
		game.Notify("popModuleStack", false);
		Assert.Equal("module_home", game.TopModule);
		Assert.False(Shown(Main.homePanel));
		Assert.False(Shown(Main.sellCardView));
		game.Notify("clearModuleStack");
		// Clearing leaves TopModule as the empty string, not null.
		Assert.Equal(string.Empty, game.TopModule);
	}

	/// <summary>
	/// The first dialog, shown with true as its last argument, is gone once the evolve tap opens
	/// the next screen. The second, shown with false, stays over the sell-card screen and blocks
	/// the bar. After a push and a pop, the sell-card screen is on top again rather than the
	/// dialog.
	/// </summary>
	[Fact]
	public void AnOverlayPushedWithItsBottomGoesWhenTheNextScreenComes()
	{
		GameSession game = Home();
		Push(game, "module_evolve_sell_card");
		game.Notify("showConfirmation", new ConfirmationVO("sure?", "Tip", 3, null, true));
		Assert.True(game.Tap(Button("module_evolve_evolve")));
		Assert.False(Shown(Main.confirmDialogPanel));
		Push(game, "module_evolve_sell_card");
		game.Notify("showConfirmation", new ConfirmationVO("sure?", "Tip", 3, null, false));
		Assert.True(Shown(Main.confirmDialogPanel));
		Assert.True(Shown(Main.sellCardView));
		// The dialog's mask takes the touches meant for the screen and the bar beneath it.
		Assert.False(game.Tap(Button("module_evolve_evolve")));
		Push(game, "module_setting");
		Assert.False(Shown(Main.confirmDialogPanel));
		game.Notify("popModuleStack");
		Assert.Equal("module_evolve_sell_card", game.TopModule);
		Assert.True(Shown(Main.sellCardView));
	}

	/// <summary>Home shows with its menu and is all the stack holds; the side bar's home then opens it again.</summary>
	static void AtHome(GameSession game)
	{
		// Waits up to five seconds for home to be both on top and shown. The pop that follows
		// empties the stack, which proves home was its only entry. The home click then rebuilds
		// it, and the helper waits until the root camera is enabled again.
		Assert.True(game.RunUntil(() => game.TopModule == "module_home" && Shown(Main.homePanel), 5f));
		Assert.Equal(HomeMenu, Bar());
		game.Notify("popModuleStack");
		Assert.Equal(string.Empty, game.TopModule);
		game.Notify("sideBarClick", "module_home");
		Assert.True(game.RunUntil(() => game.TopModule == "module_home" && Main.rootCamera.enabled, 5f));
	}

	static void Open(GameSession game, string module)
	{
		// Waits up to five seconds for the clicked module to reach the top.
		game.Notify("sideBarClick", module);
		Assert.True(game.RunUntil(() => game.TopModule == module, 5f));
	}

	/// <summary>
	/// Covers four ways home: gacha's home button, the inbox's home button, the evolve top bar
	/// trigger, and Escape on the evolve screen. Each ends in AtHome, so each must leave home as
	/// the stack's only entry.
	/// </summary>
	[Fact]
	public void HomeButtonsAndTheEvolveBackKeyEndOnHomeWithTheStackCleared()
	{
		GameSession game = Home();
		Open(game, "module_gacha");
		Assert.True(game.Tap("MainScene/RootPanel/gachaPanelPrefab(Clone)/btn_home"));
		AtHome(game);

		Assert.True(game.Tap("MainScene/RootPanel/homePanelPrefab(Clone)/InboxButton"));
		Assert.Equal("module_inbox", game.TopModule);
		game.Wait(0.5f);
		Assert.True(game.Tap("MainScene/RootPanel/inboxPanelPrefab(Clone)/btn_home"));
		AtHome(game);

		Open(game, "module_evolve_evolve");
		Assert.True(game.Tap("MainScene/RootPanel/CardEvolvePrefab(Clone)/TopBarPrefab(Clone)/GoHomeTrigger"));
		AtHome(game);
		Open(game, "module_evolve_evolve");
		Back(game);
		AtHome(game);
	}

	[Fact]
	public void ThePlayerInfoButtonOpensThePlayerInfoScreen()
	{
		GameSession game = Home();
		// Player info behaves like settings: a single back button, and tapping it pops to home.
		Assert.True(game.Tap("MainScene/RootPanel/homePanelPrefab(Clone)/btn_playerInfo"));
		Assert.Equal("module_player_info", game.TopModule);
		Assert.True(Shown(Main.playerInfoPanel));
		Assert.False(Shown(Main.homePanel));
		Assert.Equal("module_pop_stack", Bar());
		Assert.True(game.Tap(Button("module_pop_stack")));
		Assert.Equal("module_home", game.TopModule);
	}

	/// <summary>
	/// A quest switch shows the AP/BP bar and the lone back button. A confirm dialog switch changes
	/// neither. A VIP switch hides the AP/BP bar and every side button, so Bar() is empty. Home
	/// keeps the AP/BP bar hidden and restores the full menu.
	/// </summary>
	[Fact]
	public void ModuleSwitchSetsTheMenuAndTheApBpBar()
	{
		GameSession game = Home();
		game.Notify("moduleSwitched", "module_quest");
		Assert.True(Main.apBp.gameObject.activeSelf);
		Assert.Equal("module_pop_stack", Bar());
		// Dialogs leave the bar and the menu as they were.
		game.Notify("moduleSwitched", "module_confirm_dialog");
		Assert.True(Main.apBp.gameObject.activeSelf);
		Assert.Equal("module_pop_stack", Bar());
		game.Notify("moduleSwitched", "module_vip");
		Assert.False(Main.apBp.gameObject.activeSelf);
		Assert.Equal(string.Empty, Bar());
		game.Notify("moduleSwitched", "module_home");
		Assert.False(Main.apBp.gameObject.activeSelf);
		Assert.Equal(HomeMenu, Bar());
	}

	/// <summary>
	/// The card_browser tag gives three buttons. The "card_lock" key in the sprite, tip and enable
	/// payloads reaches the module_card_lock button. Hiding by the "normal" tag leaves only
	/// module_card_lock, so the back and merge buttons carry that tag, and graying by it grays
	/// card_browser_back.
	/// </summary>
	[Fact]
	public void SideBarButtonsChangeByTag()
	{
		GameSession game = Home();
		game.Notify("showSideToolBar", "card_browser");
		Assert.Equal("card_browser_back module_card_lock menu_option_merge_with_hero", Bar());
		game.Notify("update_side_tool_bar_sprite", new SideButtonDataVO("card_lock", "UnlockInventory", "card.status.unlock", string.Empty));
		Assert.Contains("grid/module_card_lock  sprite UnlockInventory  [tap]\nMainScene/toolBarPanel/grid/module_card_lock/label  label \"Unlock\"", game.Screen());
		game.Notify("set_side_bar_gray", new SideButtonGrayVO("normal", true));
		Assert.Contains("grid/card_browser_back  sprite button_gray", game.Screen());
		game.Notify("set_side_bar_tip", new SideButtonTipVO("card_lock", 2));
		Assert.Contains("grid/module_card_lock/tip  sprite tip_2", game.Screen());
		game.Notify("hideSideToolBarTip");
		Assert.DoesNotContain("/tip", game.Screen());
		game.Notify("enable_side_bar", new SideButtonActionVO("card_lock", false));
		Assert.False(game.Tap(Button("module_card_lock")));
		game.Notify("hideSideToolBarByTag", "normal");
		Assert.Equal("module_card_lock", Bar());
		game.Notify("showSideToolBarByTag", "normal");
		Assert.Equal("card_browser_back module_card_lock menu_option_merge_with_hero", Bar());

		bool moved = false;
		// Sliding down keeps the bar shown one frame in; half a second later the callback has run
		// and the bar is hidden. MoveUpSideBar and HideSideBar act at once, without waiting.
		MainContainer.MoveDownSidebar(go => moved = true);
		game.Frames(1);
		Assert.True(Shown(Main.toolBarPanel));
		game.Wait(0.5f);
		Assert.True(moved);
		Assert.False(Shown(Main.toolBarPanel));
		MainContainer.MoveUpSideBar("card_browser");
		Assert.True(Shown(Main.toolBarPanel));
		MainContainer.HideSideBar();
		Assert.False(Shown(Main.toolBarPanel));
	}

	/// <summary>
	/// Gacha, event center and gem keys store the parameter whole as their focus. Minigame and
	/// arena keys post only the part after the underscore, e.g. "Arena_3" posts bigArenaId "3".
	/// </summary>
	[Fact]
	public void OpenModuleWithParameterRoutesEachKeyWithItsParameter()
	{
		GameSession game = Home();
		game.Notify("open_moduld_with_parameter", new OpenModuleWithParameterVO("module_gacha", "0002"));
		game.Frames(2);
		Assert.Equal("0002", game.Proxy<GachaProxy>("GachaProxy").focusGachaId);
		Assert.NotNull(GameSession.Posted("GachaService.getGacha"));
		game.Notify("open_moduld_with_parameter", new OpenModuleWithParameterVO("open_minigame", "MiniGame_7"));
		game.Frames(2);
		Assert.Equal("7", GameSession.Posted("MiniGameService.getMiniGame")["gameId"]);
		game.Notify("open_moduld_with_parameter", new OpenModuleWithParameterVO("module_pvp", "Arena_3"));
		game.Frames(2);
		Assert.Equal("3", GameSession.Posted("PVPService.getBigArena")["bigArenaId"]);
		game.Notify("open_moduld_with_parameter", new OpenModuleWithParameterVO("module_event_center", "ProcessGacha_5"));
		game.Frames(2);
		Assert.Equal("ProcessGacha_5", EventCenterProxy.focusPosId);
		Assert.NotNull(GameSession.Posted("EventCenterService.getEventList"));
		game.Notify("open_moduld_with_parameter", new OpenModuleWithParameterVO("module_buy_gems", "gems_100"));
		game.Frames(2);
		Assert.Equal("gems_100", PaymentProxy.focusId);
		Assert.NotNull(GameSession.Posted("PayService.getPayouts"));

		// Recorded before the inbox opens, so the pop-stack key, routed as a side bar click, can
		// be shown to return to it.
		string beneath = game.TopModule;
		game.Notify("open_moduld_with_parameter", new OpenModuleWithParameterVO("module_inbox", null));
		Assert.Equal("module_inbox", game.TopModule);
		Assert.True(Shown(Main.inboxPanelView));
		// Any other key is a side bar click.
		game.Notify("open_moduld_with_parameter", new OpenModuleWithParameterVO("module_pop_stack", "x"));
		Assert.Equal(beneath, game.TopModule);
	}

	/// <summary>
	/// Escape on home opens the quit dialog, and cancel keeps home. Escape over settings pops back
	/// to home instead.
	/// </summary>
	[Fact]
	public void BackKeyPopsTheScreenAndOnHomeAsksToQuit()
	{
		GameSession game = Home();
		Back(game);
		Assert.Equal("module_confirm_dialog", game.TopModule);
		Assert.True(game.Tap("MainScene/RootPanel/confirmDialogPrefab(Clone)/btn_cancel"));
		Assert.Equal("module_home", game.TopModule);
		Push(game, "module_setting");
		Back(game);
		Assert.Equal("module_home", game.TopModule);
		Assert.True(Shown(Main.homePanel));

		Back(game);
		Assert.Contains("lb_desc  label \"Quit the game?\"", game.Screen());
		bool quit = false;
		Action onQuit = () => quit = true;
		// The handler is removed in finally, so an assertion failure cannot leave it attached to
		// the static quitting event for later tests.
		Application.quitting += onQuit;
		try
		{
			Assert.True(game.Tap("MainScene/RootPanel/confirmDialogPrefab(Clone)/btn_ok"));
			Assert.True(quit);
		}
		finally
		{
			Application.quitting -= onQuit;
		}
	}

	/// <summary>
	/// A registered escape response with priority 1 takes the Escape before the module stack, so
	/// the click count rises and settings stays on top. While touch is disabled Escape does nothing
	/// at all. Once the response is unregistered, Escape pops settings again.
	/// </summary>
	[Fact]
	public void BackKeyGoesToTheResponseOfHighestPriorityAndNotWhileTouchIsLocked()
	{
		GameSession game = Home();
		Push(game, "module_setting");
		int closed = 0;
		GameObject popup = new GameObject("popup");
		UIEventListener.Get(popup).onClick = go => closed++;
		EscapeResponseManager.RegisterResponse(popup, "OnClick", 1);
		Back(game);
		Assert.Equal(1, closed);
		Assert.Equal("module_setting", game.TopModule);

		MainContainer.DisableTouch(true);
		Back(game);
		Assert.Equal(1, closed);
		MainContainer.DisableTouch(false);

		EscapeResponseManager.UnRegisterResponse(popup);
		Back(game);
		Assert.Equal(1, closed);
		Assert.Equal("module_home", game.TopModule);
	}

	/// <summary>
	/// A mask shown with a callback calls it and hides itself when tapped. A bare
	/// ShowScreenMask(true) does neither, so it must be hidden explicitly. Both touch locks refuse
	/// bar taps, and once the timed lock has run its 0.5 s the root camera is enabled again.
	/// </summary>
	[Fact]
	public void ScreenMaskTouchLockBackgroundAndFades()
	{
		GameSession game = Home();
		bool closed = false;
		MainContainer.ShowScreenMask(true, false, true, () => closed = true);
		Assert.True(game.Tap("MainScene/screenMask"));
		Assert.True(closed);
		Assert.False(Main.screenMask.gameObject.activeSelf);
		closed = false;
		MainContainer.ShowScreenMask(true);
		Assert.True(game.Tap("MainScene/screenMask"));
		Assert.False(closed);
		Assert.True(Main.screenMask.gameObject.activeSelf);
		MainContainer.ShowScreenMask(false);

		MainContainer.DisableTouch(true);
		Assert.False(game.Tap(Button("module_quest")));
		MainContainer.DisableTouch(false);
		MainContainer.DisableTouchForAWhile(0.5f);
		Assert.False(game.Tap(Button("module_quest")));
		game.Wait(0.5f);
		Assert.True(Main.rootCamera.enabled);

		MainContainer.SetBackground("Bg/bg_deck");
		Assert.Contains("MainScene/background  texture bg_deck", game.Screen());
		MainContainer.SetBackground(null);
		// A null background removes the background entry from the screen dump entirely.
		Assert.DoesNotContain("MainScene/background", game.Screen());

		// A fade in darkens the screen and locks touch; the fade out comes back by itself after three times its time.
		Main.StartCoroutine(Main.ScreenFadeIn(0.5f));
		game.Wait(0.6f);
		CameraFade fade = Main.GetComponent<CameraFade>();
		Assert.Equal(1f, fade.currentColor.a);
		Assert.False(Main.rootCamera.enabled);
		// 0.6 + 1.2 = 1.8 s in all, past three times the 0.5 s fade; by then the CameraFade
		// component has been removed and the camera restored.
		game.Wait(1.2f);
		Assert.True(Main.GetComponent<CameraFade>() == null);
		Assert.True(Main.rootCamera.enabled);

		// With 0.3 s, the camera is off at 0.35 s, and by 0.75 s it is back on and the fade
		// component is gone.
		Main.StartCoroutine(Main.FadeInAndOut(0.3f));
		game.Wait(0.35f);
		Assert.False(Main.rootCamera.enabled);
		game.Wait(0.4f);
		Assert.True(Main.rootCamera.enabled);
		Assert.True(Main.GetComponent<CameraFade>() == null);
	}

	/// <summary>
	/// Each hint takes the next of five labels. Older labels sit 30 units higher per newer hint, so
	/// after hint 1 the label holding hint 0 is at y 30. The sixth hint reuses label 0 at y 0, and
	/// label 1, holding hint 1 four steps older, sits at 4 × 30 = 120.
	/// </summary>
	[Fact]
	public void ServerHintsShowInARingOfFiveLabels()
	{
		GameSession game = Home();
		ServerTipMsg[] tips = new ServerTipMsg[6];
		for (int i = 0; i < tips.Length; i++)
		{
			tips[i] = new ServerTipMsg { key = "hint " + i };
		}
		foreach (ServerTipMsg tip in tips)
		{
			game.Notify("server_msg_to_client", new[] { tip });
			if (tip == tips[1])
			{
				Assert.Equal("hint 0", Main.hintMsg[0].text);
				Assert.Equal(30f, Main.hintMsg[0].transform.localPosition.y);
				Assert.Equal(0f, Main.hintMsg[1].transform.localPosition.y);
			}
		}
		// The sixth takes the oldest label; five show, the newest at the origin.
		Assert.Equal("hint 5", Main.hintMsg[0].text);
		Assert.Equal(0f, Main.hintMsg[0].transform.localPosition.y);
		Assert.Equal(120f, Main.hintMsg[1].transform.localPosition.y);
		Assert.All(Main.hintMsg, l => Assert.True(l.gameObject.activeSelf));
		// After 4.2 s all five labels are hidden, so each hint's display time is shorter than
		// that.
		game.Wait(4.2f);
		Assert.All(Main.hintMsg, l => Assert.False(l.gameObject.activeSelf));
	}
}
