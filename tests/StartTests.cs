/*
 * Tests the start-up path from the loading scene to home and what keeps a session running. It
 * covers the server list and mobile id entry, the sign-in request order, maintenance and ban
 * answers, and the connection spinner and retry dialog with their timings. It also covers the
 * one-second tick and seed refresh, restart, and pause handling. Most tests use the shared server.
 * Tests that must cut the connection run their own GameServer on a free port, stop it, and start
 * it again on the same port so the session's URL stays valid.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json.Nodes;
using Server;
using UnityEngine;
using Xunit;

public class StartTests
{
	/// <summary>
	/// Ends in a slash so child names append directly.
	/// </summary>
	const string Dialog = "MainScene/RootPanel/confirmDialogPrefab(Clone)/";

	static string Text(GameSession game, string path)
	{
		GameObject go = game.Find(path);
		// Returns null instead of failing when the object is absent, so tests can poll for screens
		// that come and go.
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	static int Count(GameServer server, string action)
	{
		lock (server.Posted) return server.Posted.Count(f => f["action"] == action);
	}

	static string[] Actions(GameServer server)
	{
		// Copied to an array inside the lock, so later LINQ runs on a snapshot.
		lock (server.Posted) return server.Posted.Select(f => f["action"]).ToArray();
	}

	/// <summary>A server stand-in of the test's own, on a free port, that the test can stop and start again.</summary>
	static GameServer OwnServer(out int port)
	{
		// Binding port 0 lets the system pick a free port; the listener is stopped at once so the
		// server can bind that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// data.json in the test output folder seeds the server's state.
		GameServer server = new GameServer(Path.Combine(AppContext.BaseDirectory, "data.json"));
		server.Start(port);
		return server;
	}

	/// <summary>Stops a test's own server once the game's requests on their way are answered.</summary>
	static void Stop(GameServer own)
	{
		GameSession.WaitForRequests();
		own.Stop();
	}

	[Fact]
	public void LoadingScreenListsTheServersAndEntersOnlyWithAMobileId()
	{
		GameSession game = new GameSession();
		Transform list = game.Find("LoadingScene/ServerListObj").transform;
		// Rows follow the order of serverDict's keys. The first row is checked, and the session
		// points at the Dev entry.
		Assert.Equal(ApplicationVO.serverDict.Keys, list.Cast<Transform>().Select(t => t.GetComponent<ServerSelectItem>().lb_name.text));
		Assert.True(list.Cast<Transform>().First().GetComponent<UICheckbox>().isChecked);
		Assert.Equal(GameSession.Server.Url, ApplicationVO.serverDict["Dev"]);

		// Entering with an empty id does nothing: no main scene, no request, and progress stays at
		// 3.
		Assert.True(game.Send("LoadingScene", "onEnter"));
		game.Frames(10);
		Assert.Null(game.Find("MainScene"));
		Assert.Empty(Actions(GameSession.Server));

		// Reads the number before the first space of the progress label.
		Func<int> percent = () => int.Parse(Text(game, "LoadingScene/progress").Split(' ')[0]);
		Assert.Equal(3, percent());
		Assert.True(game.Type("LoadingScene/input", "player1"));
		Assert.True(game.Send("LoadingScene", "onEnter"));
		game.Frames(2);
		Assert.NotNull(game.Find("MainScene"));
		// Right after entering, progress is 50 or 51; it then climbs to at least 65.
		Assert.InRange(percent(), 50, 51);
		Assert.True(game.RunUntil(() => percent() >= 65));
		Assert.Equal("player1", GameSession.Posted("GameService.getURL")["mobileId"]);
	}

	[Fact]
	public void SignInReachesHomeWithThePlayersData()
	{
		GameSession game = new GameSession();
		game.Type("LoadingScene/input", "player1");
		game.Send("LoadingScene", "onEnter");
		string percent = null;
		Assert.True(game.RunUntil(() =>
		{
			// The loading scene is destroyed at the end, so Text turns null; keeping the last
			// non-null text captures its final value.
			percent = Text(game, "LoadingScene/progress") ?? percent;
			return game.TopModule == "module_home" && LoadingScene._instance == null;
		}, 60f));
		Assert.Equal("100 %", percent);
		string[] start = { "GameService.getURL", "GameService.getServerTime", "UserService.signIn", "GameService.upgrade", "GameService.reportLoadingComplete", "HomeService.loadInfo" };
		// Filtering to these actions checks their relative order while letting other requests run
		// between them.
		Assert.Equal(start, Actions(GameSession.Server).Where(start.Contains));
		// The login reward opens over home after loading and must be closed before home is on top
		// again.
		Assert.True(game.RunUntil(() => game.TopModule == "module_login_reward"));
		game.Frames(1);
		Assert.True(game.Tap("MainScene/RootPanel/loginRewardPrefab(Clone)/btn_close"));
		Assert.True(game.RunUntil(() => game.TopModule == "module_home"));

		JsonObject player = GameSession.State["player"].AsObject();
		PlayerInfo info = game.Proxy<PlayerInfoProxy>(PlayerInfoProxy.NAME).data;
		// The proxy's player data must match the player the server stored.
		Assert.Equal((string)player["name"], info.name);
		Assert.Equal((int)player["gold"], info.gold);
		Assert.Equal("Arthur", Text(game, "MainScene/RootPanel/homePanelPrefab(Clone)/lb_name"));
		Assert.Equal("5100", Text(game, "MainScene/RootPanel/homePanelPrefab(Clone)/lb_gold"));
	}

	/// <summary>As on a fresh start, the server's strings are not there yet: they come after the sign-in.</summary>
	[Fact]
	public void MaintenanceCountsDownEverySecondAndRestarts()
	{
		GameSession game = new GameSession();
		DataStr.SetStrings(null);
		Assert.True(game.Type("LoadingScene/input", "maintenance-player"));
		Assert.True(game.Send("LoadingScene", "onEnter"));

		// The first countdown reads four seconds left, and the dialog has no OK button; one second
		// later it reads three.
		Assert.True(game.RunUntil(() => Text(game, Dialog + "lb_desc") == "The server is under maintenance. Back in 0:00:04", 10f));
		Assert.Null(game.Find(Dialog + "btn_ok"));
		game.Wait(1);
		Assert.Equal("The server is under maintenance. Back in 0:00:03", Text(game, Dialog + "lb_desc"));
		// When the countdown ends, the main scene goes within 6 seconds and the loading screen
		// keeps the entered id. No upgrade was ever sent.
		Assert.True(game.RunUntil(() => game.Find("MainScene") == null, 6f));
		Assert.Equal("maintenance-player", Text(game, "LoadingScene/input/label"));
		Assert.Equal(0, Count(GameSession.Server, "GameService.upgrade"));
	}

	[Fact]
	public void BannedSignInStopsTheLoadingAsSigninErrorRoutesIt()
	{
		GameSession game = new GameSession();
		game.Type("LoadingScene/input", "banned-player");
		game.Send("LoadingScene", "onEnter");
		Assert.True(game.RunUntil(() => Count(GameSession.Server, "UserService.signIn") == 1));
		// After the one sign-in, five seconds bring no upgrade and no dialog, and the loading
		// progress stays.
		game.Wait(5);
		Assert.Equal(0, Count(GameSession.Server, "GameService.upgrade"));
		Assert.NotNull(game.Find("LoadingScene/progress"));
		Assert.Null(game.Find(Dialog + "lb_desc"));
	}

	[Fact]
	public void NoServerShowsTheSpinnerThenTheRetryDialogWhoseRetrySendsAgain()
	{
		int port;
		GameServer own = OwnServer(out port);
		GameSession game = new GameSession(own.Url);
		game.SignIn();
		// Waiting for the first seed refresh, up to 32 seconds, makes sure the session is fully
		// running before the server stops.
		Assert.True(game.RunUntil(() => Count(own, "GameService.updateSeed") == 1, 32f));
		Stop(own);

		Assert.Null(game.Find("MainScene/connectingObj"));
		// The spinner is not shown right after the stop; it appears within 32 seconds.
		Assert.True(game.RunUntil(() => game.Find("MainScene/connectingObj") != null, 32f));
		float shown = Time.realtimeSinceStartup;
		Assert.True(game.RunUntil(() => Text(game, Dialog + "lb_title") == "Error", 30f));
		// The error dialog follows the spinner 20 seconds later, within 0.2 seconds, and replaces
		// it. The dialog offers only Retry.
		Assert.InRange(Time.realtimeSinceStartup - shown, 20f, 20.2f);
		Assert.Null(game.Find("MainScene/connectingObj"));
		Assert.Equal("Retry", Text(game, Dialog + "btn_ok/lb_ok"));
		Assert.Null(game.Find(Dialog + "btn_cancel/lb_cancel"));

		// Restarting on the same port before tapping Retry lets the resent request reach the
		// server, where it counts as the second seed refresh.
		own.Start(port);
		Assert.True(game.Tap(Dialog + "btn_ok"));
		Assert.True(game.RunUntil(() => Count(own, "GameService.updateSeed") == 2, 5f));
		Assert.Null(game.Find(Dialog + "lb_title"));
		Stop(own);
	}

	[Fact]
	public void SecondTickMovesGameTimeAndRefreshesTheSeedEvery31Ticks()
	{
		GameSession game = new GameSession();
		game.SignIn();
		ApplicationProxy app = game.Proxy<ApplicationProxy>(ApplicationProxy.NAME);
		Assert.True(game.RunUntil(() => Count(GameSession.Server, "GameService.updateSeed") == 1, 32f));
		int seed = (int)GameSession.State["seed"];
		float at = Time.time;
		long time = app.gameTime;
		game.Wait(5.5f);
		// 5.5 seconds add exactly 5 to gameTime: one step per whole second.
		Assert.Equal(time + 5, app.gameTime);
		Assert.True(game.RunUntil(() => Count(GameSession.Server, "GameService.updateSeed") == 2, 32f));
		// The second refresh comes 31 seconds after the first, within 0.1 seconds, and the
		// server's seed goes up by one.
		Assert.InRange(Time.time - at, 30.9f, 31.1f);
		Assert.Equal(seed + 1, (int)GameSession.State["seed"]);
	}

	[Fact]
	public void RestartShowsTheTipAndItsOkSignsInAgain()
	{
		GameSession game = new GameSession();
		game.SignIn();
		game.Notify("restart_game", "Restarting for an update.");
		// The restart notification shows its text in a dialog without Cancel.
		Assert.Equal("Restarting for an update.", Text(game, Dialog + "lb_desc"));
		Assert.Null(game.Find(Dialog + "btn_cancel"));

		// OK drops the main scene and returns to loading with player1 still typed in; entering
		// then signs in a second time.
		Assert.True(game.Tap(Dialog + "btn_ok"));
		Assert.Null(game.Find("MainScene"));
		Assert.Equal("player1", Text(game, "LoadingScene/input/label"));
		Assert.True(game.Send("LoadingScene", "onEnter"));
		Assert.True(game.RunUntil(() => game.TopModule == "module_home" && LoadingScene._instance == null, 60f));
		Assert.Equal(2, Count(GameSession.Server, "UserService.signIn"));
		Assert.Equal("Arthur", Text(game, "MainScene/RootPanel/homePanelPrefab(Clone)/lb_name"));
		// The hall bar's buttons answer a tap once: the first game's handlers went with its screens.
		game.Frames(2);
		Assert.True(game.Tap("MainScene/RootPanel/homePanelPrefab(Clone)/InboxButton"));
		Assert.Equal(1, Count(GameSession.Server, "MailService.getBlackList"));
	}

	[Fact]
	public void PauseMutesAndResumeUnmutesAndSyncsTimeOrRestartsAfterTheDayBoundary()
	{
		GameSession game = new GameSession();
		game.SignIn();
		int syncs = Count(GameSession.Server, "GameService.getServerTime");
		// Console.Error is swapped for a writer to capture the audio log. The finally block puts
		// it back, so a failing pause cannot leave it redirected.
		TextWriter log = Console.Error;
		StringWriter heard = new StringWriter();
		Console.SetError(heard);
		try
		{
			EngineHost.Pause(true);
			EngineHost.Pause(false);
		}
		finally
		{
			Console.SetError(log);
		}
		string said = heard.ToString();
		// InRange from 0 to the next message's index checks both that each message was written and
		// that mute, unmute and resume music came in that order; a missing message gives -1.
		Assert.InRange(said.IndexOf("Audio: mute"), 0, said.IndexOf("Audio: unmute"));
		Assert.InRange(said.IndexOf("Audio: unmute"), 0, said.IndexOf("Audio: resume music"));

		game.Frames(5);
		// Resuming within the same day asks for the server time once more and shows no dialog.
		Assert.Equal(syncs + 1, Count(GameSession.Server, "GameService.getServerTime"));
		Assert.Null(game.Find(Dialog + "lb_desc"));

		// needStart compares the clock with the login time the mediator keeps; a login a day back is past 04:00.
		object main = ApplicationFacade.Instance.RetrieveMediator(MainMediator.NAME);
		typeof(MainMediator).GetField("loginDTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, DateTime.Now.AddDays(-1));
		// Pausing and resuming through the scene message now finds the login a day old and
		// announces a new day; OK goes back to the loading input.
		game.Send("MainScene", "OnApplicationPause", "true");
		game.Send("MainScene", "OnApplicationPause", "false");
		Assert.True(game.RunUntil(() => Text(game, Dialog + "lb_desc") == "A new day has begun. The game will restart.", 1f));
		Assert.True(game.Tap(Dialog + "btn_ok"));
		Assert.NotNull(game.Find("LoadingScene/input"));
	}

	[Fact]
	public void UpgradeWaitsTwoMinutesBeforeTheRetryDialogAndNoSeedRefreshBeforePreloadEnds()
	{
		int port;
		GameServer own = OwnServer(out port);
		GameSession game = new GameSession(own.Url);
		game.Type("LoadingScene/input", "player1");
		game.Send("LoadingScene", "onEnter");
		Assert.True(game.RunUntil(() =>
		{
			while (EngineHost.RequestsInFlight > 0) System.Threading.Thread.Sleep(10);
			return Count(own, "UserService.signIn") == 1;
		}));
		Stop(own);
		float stopped = Time.realtimeSinceStartup;

		// Thirty seconds in there is no dialog yet. The error comes 120 seconds after the stop,
		// within 0.2 seconds, and no seed refresh ran during the preload.
		game.Wait(30);
		Assert.Null(game.Find(Dialog + "lb_title"));
		Assert.True(game.RunUntil(() => Text(game, Dialog + "lb_title") == "Error", 100f));
		Assert.InRange(Time.realtimeSinceStartup - stopped, 120f, 120.2f);
		Assert.Equal(0, Count(own, "GameService.updateSeed"));

		own.Start(port);
		Assert.True(game.Tap(Dialog + "btn_ok"));
		Assert.True(game.RunUntil(() => game.TopModule == "module_home" && LoadingScene._instance == null, 60f));
		// Only the retried upgrade reached the server, so it counts once.
		Assert.Equal(1, Count(own, "GameService.upgrade"));
		Stop(own);
	}
}
