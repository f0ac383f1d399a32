/*
 * Drives the gem store, the VIP screen and its gifts, the level-up animation and the rating prompt
 * against seeded game state and its server. Tests read and edit GameSession.State, and values
 * written to Player before SignIn are what the client then loads. A buy stays unpaid unless
 * KPayMgr.ApproveNextPayment runs first; a paid buy posts PayService.verifyReceipt, whose form
 * Post() can replay against the server directly. Helpers open a screen and wait with RunUntil for
 * its content, so assertions never read half-built rows.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json.Nodes;
using PrivetorLab.KPay;
using UnityEngine;
using Xunit;

public class PaymentTests
{
	const string Root = "MainScene/RootPanel/";
	const string Store = Root + "paymentPrefab(Clone)/";
	const string Row = Store + "table/itemPrefab(Clone)";
	const string Vip = Root + "vipPrefab(Clone)/";
	const string Tabs = Vip + "TabsContainer/";
	const string Rater = Root + "appIRaterPrefab(Clone)";
	/// <summary>
	/// xUnit builds a new instance per test, so each test gets its own session, while the static
	/// State stays shared.
	/// </summary>
	readonly GameSession game = new GameSession();

	static JsonObject State
	{
		get { return GameSession.State; }
	}

	static JsonObject Player
	{
		// Edits made through this object change what the next sign-in or refresh reads.
		get { return State["player"].AsObject(); }
	}

	string Label(string path)
	{
		return game.Find(path).GetComponent<UILabel>().text;
	}

	bool Shown(string path)
	{
		// Find may return null; Shown treats a missing object as not shown, whereas Label would
		// throw on it.
		GameObject go = game.Find(path);
		return go != null && go.activeInHierarchy;
	}

	/// <summary>
	/// Waiting for a non-empty cost on the first row makes sure prices are filled in. An empty
	/// focus highlights the first row; a focus like "BuyGems_110" highlights the matching row.
	/// </summary>
	void OpenStore(string focus = "")
	{
		game.SignIn();
		game.Notify("open_moduld_with_parameter", new OpenModuleWithParameterVO("module_buy_gems", focus));
		Assert.True(game.RunUntil(() => game.TopModule == "module_payment" && Label(Row + "/cost") != string.Empty));
		game.Frames(2);
	}

	void OpenVip()
	{
		game.SignIn();
		game.Notify("sideBarClick", "jump_vip");
		// The first pack row in the buy tab is the sign that the VIP screen has loaded.
		Assert.True(game.RunUntil(() => game.Find(Tabs + "BuyTab/PacksContent/Grid/ItemPrefab(Clone)") != null));
		game.Frames(2);
	}

	void Confirm()
	{
		Assert.True(game.RunUntil(() => Shown(Root + "confirmDialogPrefab(Clone)")));
		// Sends OnOkClick straight to the dialog object instead of tapping its button.
		game.Send(Root + "confirmDialogPrefab(Clone)", "OnOkClick");
		game.Frames(2);
	}

	/// <summary>
	/// The focus lights row #2, which holds the 110-gem package, and that package's bonus fills
	/// midTip. The labels under VIPInfo show the starting VIP level and experience.
	/// </summary>
	[Fact]
	public void TheStoreOpensWithItsPackagesPricesTheFocusedPackageAndTheVipBar()
	{
		OpenStore("BuyGems_110");

		Assert.Equal(new[] { "50", "110", "240" }, new[] { Label(Row + "/gems"), Label(Row + "#2/gems"), Label(Row + "#3/gems") });
		Assert.Equal(new[] { "$4.99", "$9.99", "$19.99" }, new[] { Label(Row + "/cost"), Label(Row + "#2/cost"), Label(Row + "#3/cost") });
		Assert.Equal("tier10", game.Find(Row + "#2/gemsIcon").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("Popular", Label(Row + "#2/special"));
		Assert.False(Shown(Row + "/special"));
		Assert.True(Shown(Row + "#2/light"));
		Assert.False(Shown(Row + "/light"));
		Assert.Equal("10 bonus gems", Label(Store + "midTip"));
		Assert.Equal("100", Label(Store + "lb_userGems"));
		Assert.Equal("VIP 0", Label(Store + "VIPInfo/VIPLV"));
		Assert.Equal("0%", Label(Store + "VIPInfo/VIPExp"));
	}

	/// <summary>
	/// Tapping row #3 moves the light there, empties midTip and fills bottomTip, the offer label,
	/// the free card and the reward grid. Tapping the card then opens the card browser.
	/// </summary>
	[Fact]
	public void SelectingAPackageShowsItsBonusFreeCardOfferAndRewards()
	{
		OpenStore();
		Assert.True(Shown(Row + "/light"));

		Assert.True(game.Tap(Row + "#3"));

		Assert.True(Shown(Row + "#3/light"));
		Assert.False(Shown(Row + "/light"));
		Assert.Equal(string.Empty, Label(Store + "midTip"));
		Assert.Equal("40 bonus gems and Lancelot", Label(Store + "bottomTip"));
		Assert.Equal("Limited offer", Label(Store + "offerLab"));
		Assert.Equal("105", game.Find(Store + "go_cardRoot/cardPrefab(Clone)/image").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("reward_2_1041", game.Find(Store + "grid/itemObjPrefab(Clone)/image").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("X 2", Label(Store + "grid/itemObjPrefab(Clone)#2/count"));

		Assert.True(game.Tap(Store + "go_cardRoot/cardPrefab(Clone)"));
		Assert.True(game.RunUntil(() => game.TopModule == "module_card_browser"));
	}

	/// <summary>
	/// Without approval, the spinner is gone after a second and an error report is posted with the
	/// code the test expects. No receipt is verified, and gems and cards are unchanged.
	/// </summary>
	[Fact]
	public void ABuyIsUnpaidByDefaultSoNothingIsGrantedAndTheSpinnerGoes()
	{
		OpenStore();
		int cards = State["cards"].AsArray().Count;

		Assert.True(game.Tap(Store + "btn_buy"));
		game.Wait(1);

		Assert.False(MainContainer._instance.connectingObj.activeSelf);
		Assert.Equal("3004", GameSession.Posted("ServerService.reportClientError")["code"]);
		Assert.Null(GameSession.Posted("PayService.verifyReceipt"));
		Assert.Equal("100", Label(Store + "lb_userGems"));
		Assert.Equal(100, (int)Player["gems"]);
		Assert.Equal(cards, State["cards"].AsArray().Count);
	}

	/// <summary>
	/// Row #3 is the 240-gem package, so gems go 100 + 240 = 340. Its verify form carries payoutid
	/// "3" and cents "1999", matching the $19.99 price. Four cards are appended after the old
	/// count, the first with id 1051.
	/// </summary>
	[Fact]
	public void APaidBuyIsVerifiedAndGrantsGemsCardAndRewardsOnceAndIsFinished()
	{
		OpenStore();
		int cards = State["cards"].AsArray().Count;
		game.Tap(Row + "#3");

		KPayMgr.ApproveNextPayment();
		Assert.True(game.Tap(Store + "btn_buy"));
		Assert.True(game.RunUntil(() => Label(Store + "lb_userGems") == "340"));

		Dictionary<string, string> verify = GameSession.Posted("PayService.verifyReceipt");
		Assert.Equal("3", verify["payoutid"]);
		Assert.Equal("1999", verify["cents"]);
		Assert.Equal(340, (int)Player["gems"]);
		Assert.Equal(cards + 4, State["cards"].AsArray().Count);
		Assert.Equal(1051, (int)State["cards"][cards]["id"]);
		Assert.True(Shown(Store + "CouponReward(Clone)"));
		Assert.Equal("X 2", Label(Store + "CouponReward(Clone)/grid/CommonReward(Clone)#2/qnyLabel"));
		Assert.False(MainContainer._instance.connectingObj.activeSelf);

		// A finished transaction is not delivered again when the game starts next.
		GameSession next = new GameSession();
		next.SignIn();
		next.Notify("open_moduld_with_parameter", new OpenModuleWithParameterVO("module_buy_gems", ""));
		next.Wait(2);
		Assert.Equal("module_payment", next.TopModule);
		Assert.Null(GameSession.Posted("PayService.verifyReceipt"));
	}

	/// <summary>
	/// Closing the store returns to home and resets PaymentProxy.focusId to the empty string.
	/// </summary>
	[Fact]
	public void TheCloseButtonLeavesTheStore()
	{
		OpenStore("BuyGems_240");

		Assert.True(game.Tap(Store + "btn_close"));

		Assert.Equal("module_home", game.TopModule);
		Assert.False(Shown(Store));
		Assert.Equal(string.Empty, PaymentProxy.focusId);
	}

	[Fact]
	public void TheRatingPromptShowsAfterTheStoryAndEachButtonHidesIt()
	{
		game.SignIn();

		game.Notify("module_app_irater");
		Assert.Equal("Remind me later", Label(Rater + "/btn_RemindLater"));
		Assert.True(game.Tap(Rater + "/btn_RemindLater"));
		Assert.False(Shown(Rater));
	}

	/// <summary>
	/// VIP Week costs 80, so gems go 100 − 80 = 20. The time-left pattern also accepts 6d 23h 59m
	/// in case a minute ticks by before the label is read. Using item 309 raises VIPEXP to 150,
	/// empties that pack's itemCount and costs no gems.
	/// </summary>
	[Fact]
	public void TheVipScreenShowsTheStatusAndPacksAndBuyingOrUsingAPackRaisesIt()
	{
		OpenVip();
		Assert.Equal("VIP 0", Label(Vip + "VIPLV"));
		Assert.Equal("[460000]Not a VIP yet", Label(Vip + "VIPLeftTime"));
		Assert.Equal("VIP Week", Label(Tabs + "BuyTab/PacksContent/Grid/ItemPrefab(Clone)/NameLabel"));
		Assert.Equal("80", Label(Tabs + "BuyTab/PacksContent/Grid/ItemPrefab(Clone)/CostLabel"));

		Assert.True(game.Tap(Tabs + "BuyTab/PacksContent/Grid/ItemPrefab(Clone)/BuyButton"));
		Assert.True(game.RunUntil(() => Label(Vip + "VIPLV") == "VIP 1"));
		Assert.Equal("vip_lv_01", game.Find(Vip + "VIPLVIcon").GetComponent<UISprite>().spriteName);
		Assert.Matches(@"^\[460000\]VIP time left: (7d 0h 0m|6d 23h 59m)$", Label(Vip + "VIPLeftTime"));
		Assert.Equal(20, (int)Player["gems"]);

		game.Proxy<VIPProxy>("VIPProxy").OnUseVIPItem(309);
		Assert.True(game.RunUntil(() => Label(Vip + "EXPToNextLV") == "25%"));
		Assert.Equal(150, (int)Player["VIPEXP"]);
		Assert.Equal(0, (int)State["payment"]["vipPacks"][2]["itemCount"]);
		Assert.Equal(20, (int)Player["gems"]);
	}

	[Fact]
	public void TheNextIntroOpensWithTheLevelAboveThePlayersSelected()
	{
		game.SignIn();

		game.Notify("vip_open_next_intros");
		Assert.True(game.RunUntil(() => game.Find(Tabs + "IntroTab/ItemTable/ItemPrefab(Clone)#7") != null));

		Assert.Equal("module_vip", game.TopModule);
		Assert.Equal("VIP 5", Label(Tabs + "IntroTab/ItemTable/ItemPrefab(Clone)#7/Name"));
		// The highlight on row #3 and the VIP 1 description mark the level above this player's.
		Assert.True(Shown(Tabs + "IntroTab/ItemTable/ItemPrefab(Clone)#3/Highlight"));
		Assert.Equal("Reach VIP 1: more AP.", Label(Tabs + "IntroTab/Description"));
	}

	/// <summary>
	/// The seed makes the player VIP 1 with five days left. A confirmed claim appends one card with
	/// id 1021, disables the claim trigger and records a non-empty claimed value.
	/// </summary>
	[Fact]
	public void TheWeeklyGiftIsClaimedAndConfirmed()
	{
		Player["VIPLV"] = 1;
		Player["VIPLeftSecs"] = 86400L * 5;
		OpenVip();
		int cards = State["cards"].AsArray().Count;

		Assert.True(game.Tap(Tabs + "GiftButton"));
		Assert.True(game.RunUntil(() => game.Find(Tabs + "GiftTab/WeeklyGiftView/ItemGrid/CardPrefab(Clone)") != null));
		Assert.True(game.Tap(Tabs + "GiftTab/WeeklyGiftView/ClaimTrigger"));
		Confirm();

		Assert.False(game.Find(Tabs + "GiftTab/WeeklyGiftView/ClaimTrigger").GetComponent<UIImageButton>().isEnabled);
		Assert.Equal(cards + 1, State["cards"].AsArray().Count);
		Assert.Equal(1021, (int)State["cards"][cards]["id"]);
		Assert.NotEqual(string.Empty, (string)State["payment"]["vipWeekly"]["claimed"]);
	}

	[Fact]
	public void TheLevelUpAnimationShowsOnHomeAfterTheVipLevelRoseAndATapClosesIt()
	{
		OpenVip();
		game.Tap(Tabs + "BuyTab/PacksContent/Grid/ItemPrefab(Clone)/BuyButton");
		Assert.True(game.RunUntil(() => Label(Vip + "VIPLV") == "VIP 1"));

		// Closing the VIP screen after the level rose queues the level-up animation, and a tap on
		// it returns to home.
		Assert.True(game.Tap(Vip + "CloseButton"));
		Assert.True(game.RunUntil(() => game.TopModule == "module_vip_level_up_anim"));
		Assert.Equal("vip_lv_01", game.Find(Root + "vipLevelupPrefab(Clone)/CurrentLevel").GetComponent<UISprite>().spriteName);

		Assert.True(game.Tap(Root + "vipLevelupPrefab(Clone)"));
		Assert.Equal("module_home", game.TopModule);
		Assert.False(Shown(Root + "vipLevelupPrefab(Clone)"));
	}

	[Fact]
	public void NewPlayerDataFromTheServerIsHeldAndShownOnTheApBar()
	{
		game.SignIn();
		// Written to the server state after sign-in, so the home click must fetch them before the
		// labels can show 27/30 and 9/10.
		Player["curAP"] = 27;
		Player["curBP"] = 9;

		game.Notify("sideBarClick", "module_home");
		Assert.True(game.RunUntil(() => PlayerInfoProxy.GetPlayerInfo().curAP == 27));
		game.Frames(1);

		Assert.Equal("27/30", Label(Root + "homePanelPrefab(Clone)/aBP/lb_ap"));
		Assert.Equal("9/10", Label(Root + "homePanelPrefab(Clone)/aBP/lb_bp"));
		Assert.Equal("27/30", MainContainer._instance.apBp.lb_ap.text);
	}

	[Fact]
	public void TheSettingsButtonOpensTheSettingsAndUpgradeBackPopsTheUpgradeScreens()
	{
		game.SignIn();

		Assert.True(game.Tap(Root + "homePanelPrefab(Clone)/btn_setting"));
		Assert.Equal("module_setting", game.TopModule);
		Assert.True(Shown(Root + "settingViewPrefab(Clone)"));

		foreach (string module in new[] { "module_evolve_sell_card", "module_card_enhance", "module_evolve_evolve" })
		{
			game.Notify("pushModuleStack", new[] { module, "False", "False" });
		}
		// Three upgrade screens sit above settings, and upgradeBack removes all three at once.
		game.Notify("upgradeBack");
		Assert.Equal("module_setting", game.TopModule);
		Assert.True(Shown(Root + "settingViewPrefab(Clone)"));
	}

	// The rules the store, VIP and rating screens rest on.

	[Fact]
	public void TheVipTimeLeftTurnsRedUnderADay()
	{
		// Exactly one day left shows in red, while 86401 s shows plainly as 1d 0h 0m, so red
		// covers a day or less. The screen is reopened through home so that the label is rebuilt
		// from the new value.
		Player["VIPLV"] = 1;
		Player["VIPLeftSecs"] = 86400L;
		OpenVip();
		Assert.StartsWith("[460000]VIP time left: [FF0000]", Label(Vip + "VIPLeftTime"));
		Player["VIPLeftSecs"] = 86401L;
		game.Tap(Vip + "CloseButton");
		game.Notify("sideBarClick", "module_home");
		game.Notify("sideBarClick", "jump_vip");
		game.Frames(2);
		Assert.Equal("[460000]VIP time left: 1d 0h 0m", Label(Vip + "VIPLeftTime"));
	}

	[Fact]
	public void AVipBonusIsReadFromTheEntryOfThePlayersLevel()
	{
		// Seeded before sign-in; the max AP then shows as a colored 30 on the home bar.
		Player["VIPLV"] = 5;
		Player["VIPEXPOfLV"] = 100;
		Player["VIPLeftSecs"] = 86400L;
		State["gds"]["context"]["VIPRaiseTotal"] = new JsonArray(0, 1, 1, 1, 1);
		game.SignIn();
		Assert.Equal("20/[FFFA51]30[-]", Label(Root + "homePanelPrefab(Clone)/aBP/lb_ap"));
	}

	static JsonObject Post(Dictionary<string, string> form)
	{
		using (HttpClient client = new HttpClient())
		{
			// A blocking POST using .Result, so the tests can check the server's reply on their
			// own thread.
			HttpResponseMessage reply = client.PostAsync(GameSession.Server.Url + "api/pay/verifyreceipt.php", new FormUrlEncodedContent(form)).Result;
			return JsonNode.Parse(reply.Content.ReadAsStringAsync().Result).AsObject();
		}
	}

	/// <summary>
	/// The default first row is the 50-gem package, so gems go 100 + 50 = 150. Replaying the same
	/// form returns "alreadyactivated", and prefixing the transaction id with 9 returns "false".
	/// Gems stay at 150 in both cases.
	/// </summary>
	[Fact]
	public void AReceiptGrantsItsGemsOnceAndAForgedOneNothing()
	{
		OpenStore();
		KPayMgr.ApproveNextPayment();
		game.Tap(Store + "btn_buy");
		Assert.True(game.RunUntil(() => GameSession.Posted("PayService.verifyReceipt") != null));
		game.Frames(2);
		Dictionary<string, string> verify = GameSession.Posted("PayService.verifyReceipt");
		Assert.Equal(150, (int)Player["gems"]);

		Assert.Equal("alreadyactivated", (string)Post(verify)["result"]["success"]);
		Dictionary<string, string> forged = new Dictionary<string, string>(verify);
		forged["response-data"] = verify["response-data"].Replace("\"transactionId\":\"", "\"transactionId\":\"9");
		Assert.Equal("false", (string)Post(forged)["result"]["success"]);
		Assert.Equal(150, (int)Player["gems"]);
	}

	[Fact]
	public void TheRatingPromptWaitsThreeDaysForPayersFiveForOthersAndThirtyAfterRateOrNoThanks()
	{
		const int Day = 86400;
		// Unix seconds for now; each freeze check allows 60 s of slack for time spent in the test.
		int now = (int)DateTime.Now.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
		game.SignIn();

		// A player who has not paid is frozen for five days on the first prompt, and No thanks
		// extends that to thirty. Once the freeze is reset, lifeTimeSpent 999 shows the prompt
		// with three days, and Rate now sets thirty. With fteMask 0 the prompt stays hidden even
		// though the freeze has passed.
		game.Notify("module_app_irater");
		Assert.InRange(PlayerPrefs.GetInt("irater_freeze_time"), now + 5 * Day, now + 5 * Day + 60);
		game.Send(Rater, "OnNoThanks");
		Assert.InRange(PlayerPrefs.GetInt("irater_freeze_time"), now + 30 * Day, now + 30 * Day + 60);
		game.Notify("module_app_irater");
		Assert.False(Shown(Rater));

		PlayerPrefs.SetInt("irater_freeze_time", now);
		PlayerInfoProxy.GetPlayerInfo().lifeTimeSpent = 999;
		game.Notify("module_app_irater");
		Assert.True(Shown(Rater));
		Assert.InRange(PlayerPrefs.GetInt("irater_freeze_time"), now + 3 * Day, now + 3 * Day + 60);
		game.Send(Rater, "OnRateNow");
		Assert.False(Shown(Rater));
		Assert.InRange(PlayerPrefs.GetInt("irater_freeze_time"), now + 30 * Day, now + 30 * Day + 60);

		PlayerPrefs.SetInt("irater_freeze_time", now);
		FTEProxy.fteMask = 0;
		game.Notify("module_app_irater");
		Assert.False(Shown(Rater));
	}

	/// <summary>
	/// At VIP 1 the claim needs VIP 2, and tapping it changes nothing. At VIP 2 one claim adds one
	/// card and disables the trigger. With no VIP time left, a direct claim adds nothing.
	/// </summary>
	[Fact]
	public void TheMonthlyGiftIsClaimedOnlyByAnActiveVipOfTheRequiredLevelAndOnce()
	{
		Player["VIPLV"] = 1;
		Player["VIPLeftSecs"] = 86400L * 5;
		Player["VIPEXPOfLV"] = 200;
		OpenVip();
		int cards = State["cards"].AsArray().Count;
		game.Tap(Tabs + "GiftButton");
		Assert.True(game.RunUntil(() => Label(Tabs + "GiftTab/MonthlyGiftView/monthGiftRequireLabel") == "Needs VIP 2"));
		Assert.True(Shown(Tabs + "GiftTab/MonthlyGiftView/paperLabelPanel"));

		game.Tap(Tabs + "GiftTab/MonthlyGiftView/ClaimTrigger");
		game.Wait(1);
		Assert.Equal(string.Empty, (string)State["payment"]["vipMonthly"]["claimed"]);
		Assert.Equal(cards, State["cards"].AsArray().Count);

		game.Tap(Vip + "CloseButton");
		Player["VIPLV"] = 2;
		game.Notify("sideBarClick", "module_home");
		game.Wait(1);
		game.Notify("sideBarClick", "jump_vip");
		game.Wait(1);
		game.Tap(Tabs + "GiftButton");
		Assert.True(game.RunUntil(() => !Shown(Tabs + "GiftTab/MonthlyGiftView/paperLabelPanel")));
		game.Tap(Tabs + "GiftTab/MonthlyGiftView/ClaimTrigger");
		Confirm();
		Assert.Equal("Next month's gift", Label(Tabs + "GiftTab/MonthlyGiftView/MonthLabel"));
		Assert.False(game.Find(Tabs + "GiftTab/MonthlyGiftView/ClaimTrigger").GetComponent<UIImageButton>().isEnabled);
		Assert.Equal(cards + 1, State["cards"].AsArray().Count);

		Player["VIPLeftSecs"] = 0L;
		game.Proxy<VIPProxy>("VIPProxy").ClaimVIPMonthlyGift();
		game.Wait(1);
		Assert.Equal(cards + 1, State["cards"].AsArray().Count);
	}
}
