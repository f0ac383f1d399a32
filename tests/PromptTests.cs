/*
 * Opens the use-item and buy-item prompts from the home BP bar and the gacha screen, then checks
 * that using or buying changes the shared state and the labels. Opens() taps a path and waits up
 * to five seconds for the expected module. Text() fails with the missing path named. The recovery
 * test sets the server-side BP timer before the prompt, so the use and buy results fold in points
 * that came due.
 */
using System.Text.Json.Nodes;
using Server;
using UnityEngine;
using Xunit;

/// <summary>The use-item and buy-item prompts, opened as the player meets them.</summary>
public class PromptTests
{
	const string Root = "MainScene/RootPanel/";
	const string Bar = Root + "homePanelPrefab(Clone)/aBP/";
	const string Use = Root + "useItemPromptPrefab(Clone)/";
	const string Buy = Root + "buyMultiItemPrefab(Clone)/";
	const string Gacha = Root + "gachaPanelPrefab(Clone)/";

	static JsonObject State
	{
		get { return GameSession.State; }
	}

	static string Text(GameSession game, string path)
	{
		GameObject go = game.Find(path);
		// The message names the missing path instead of failing later on a null reference.
		Assert.True(go != null, "not shown: " + path);
		return go.GetComponent<UILabel>().text;
	}

	static void Opens(GameSession game, string tap, string module)
	{
		Assert.True(game.Tap(tap), "no button " + tap);
		Assert.True(game.RunUntil(() => game.TopModule == module, 5f), "not opened: " + module);
	}

	[Fact]
	public void BPBarTapBelowMaxOpensTheItemPromptWhoseUseOrBuyRaisesBP()
	{
		GameSession game = new GameSession();
		game.SignIn();
		Assert.Equal("5/10", Text(game, Bar + "lb_bp"));
		Opens(game, Bar + "objBP", "module_use_item_prompt");
		Assert.Equal("BP potion", Text(game, Use + "lb_name"));
		Assert.Equal("x1", Text(game, Use + "lb_have"));
		Assert.Equal("Restores 2 BP.", Text(game, Use + "lb_desc"));
		Assert.Null(game.Find(Use + "btn_buy"));

		Opens(game, Use + "btn_use", "module_home");
		Assert.Equal(0, (int)State["items"]["1"]["itemCount"]);
		Assert.Equal(7, (int)State["player"]["curBP"]);
		Assert.Equal("7/10", Text(game, Bar + "lb_bp"));

		Opens(game, Bar + "objBP", "module_use_item_prompt");
		Assert.Equal("x0", Text(game, Use + "lb_have"));
		Assert.Null(game.Find(Use + "btn_use"));
		Assert.Equal("Buy", Text(game, Use + "btn_buy/lb_buy"));
		Assert.Equal("gems 10", Text(game, Use + "btn_buy/lb_cost"));
		Opens(game, Use + "btn_buy", "module_home");
		Assert.Equal(90, (int)State["player"]["gems"]);
		Assert.Equal(0, (int)State["items"]["1"]["itemCount"]);
		Assert.Equal("9/10", Text(game, Bar + "lb_bp"));
	}

	[Fact]
	public void BPRecoversOnTheServersClockAPotionAddsToItUpToTheMaxAndTheTimersRunOnAcrossScreens()
	{
		GameSession game = new GameSession();
		game.SignIn();
		// The next BP point came due 61 s ago: two points have come, the next comes in 59 s.
		State["recovery"]["BP"] = GameServer.Now() - 61;
		Opens(game, Bar + "objBP", "module_use_item_prompt");
		Opens(game, Use + "btn_use", "module_home");
		// 5 + 2 recovered + 2 from the potion = 9. The next point is due 59 s after its timer,
		// less the seconds the test has spent, hence 55 to 59.
		Assert.Equal(9, (int)State["player"]["curBP"]);
		Assert.Equal("9/10", Text(game, Bar + "lb_bp"));
		Assert.InRange(PlayerInfoProxy.GetPlayerInfo().recoverBP, 55, 59);

		Opens(game, "MainScene/toolBarPanel/grid/module_gacha", "module_gacha");
		int ap = PlayerInfoProxy.GetPlayerInfo().recoverAP;
		game.Wait(5);
		Opens(game, "MainScene/toolBarPanel/grid/module_pop_stack", "module_home");
		// Five seconds spent on gacha must show on the AP countdown back home; ap − 6 allows one
		// extra tick.
		Assert.Contains(Text(game, Bar + "countdown_ap_obj/countdown_ap"), new[] { ABP.ComputeTimeString(ap - 5), ABP.ComputeTimeString(ap - 6) });

		Opens(game, Bar + "objBP", "module_use_item_prompt");
		Opens(game, Use + "btn_buy", "module_home");
		// A second potion at 9 would give 11, but BP stops at the max of 10, and the BP countdown
		// is removed once BP is full.
		Assert.Equal(10, (int)State["player"]["curBP"]);
		Assert.Equal("10/10", Text(game, Bar + "lb_bp"));
		game.Frames(1);
		Assert.Null(game.Find(Bar + "countdown_bp_obj"));
	}

	[Fact]
	public void TicketOfferWithNoTicketOpensTheBuyPromptAndBuyingAddsOne()
	{
		GameSession game = new GameSession();
		State["items"]["4"]["itemCount"] = 0;
		game.SignIn();
		game.Notify("sideBarClick", "module_gacha");
		Assert.True(game.RunUntil(() => game.TopModule == "module_gacha", 10f));
		game.Wait(1f);
		Assert.Equal(Color.red, game.Find(Gacha + "itemTable/0007/costAmount0").GetComponent<UILabel>().color);

		Opens(game, Gacha + "itemTable/0007/button", "module_buy_multi_item");
		Assert.Equal("Summon ticket", Text(game, Buy + "lb_name"));
		Assert.Equal("x1", Text(game, Buy + "lb_count"));
		Assert.Equal("gems 30", Text(game, Buy + "lb_cost"));
		Opens(game, Buy + "btn_buy", "module_gacha");
		Assert.Equal(1, (int)State["items"]["4"]["itemCount"]);
		Assert.Equal(70, (int)State["player"]["gems"]);
		Assert.Equal("1", Text(game, Gacha + "ticketsCount"));
	}
}
