// Test harness: one server stand-in for the whole run (its state reloaded for each game), and a game
// started as the player program starts it, driven frame by frame so that runs repeat.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Server;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameSession
{
    public const float FrameTime = 1f / 30f;
    static GameServer server;

    public static GameServer Server
    {
        get
        {
            if (server == null)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                server = new GameServer(Path.Combine(AppContext.BaseDirectory, "data.json"));
                server.Start(port);
            }
            return server;
        }
    }

    /// <summary>The server's state, once the game's requests on their way are answered, so a test reads and changes it while no request does.</summary>
    public static System.Text.Json.Nodes.JsonObject State
    {
        get
        {
            WaitForRequests();
            return Server.State;
        }
    }

    /// <summary>A fresh game on the loading screen, against the server's state as its data file holds it, or against another server's URL.</summary>
    public GameSession(string serverUrl = null)
    {
        WaitForRequests();
        Server.Reset();
        EngineHost.Reset();
        string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        GameStart.Boot(serverUrl ?? Server.Url, data);
        Frames(2);
    }

    /// <summary>Runs frames; before each, waits for the requests on their way, so game time does not run ahead of the server.</summary>
    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            WaitForRequests();
            EngineHost.Frame(FrameTime);
        }
    }

    /// <summary>Waits for the game's requests on their way to be answered.</summary>
    public static void WaitForRequests()
    {
        for (int wait = 0; wait < 500 && EngineHost.RequestsInFlight > 0; wait++) Thread.Sleep(10);
    }

    /// <summary>Runs frames until the condition holds, for at most the given game seconds; returns whether it held.</summary>
    public bool RunUntil(Func<bool> condition, float seconds = 30f)
    {
        for (float t = 0; t < seconds; t += FrameTime)
        {
            if (condition()) return true;
            Frames(1);
        }
        return condition();
    }

    public void Wait(float seconds)
    {
        Frames(Mathf.CeilToInt(seconds / FrameTime));
    }

    /// <summary>Types the mobile id on the loading screen, enters, runs to the home screen and closes the day's login reward on it.</summary>
    public void SignIn(string mobileId = "player1")
    {
        Assert.True(Type("LoadingScene/input", mobileId));
        Assert.True(Send("LoadingScene", "onEnter"));
        Assert.True(RunUntil(() => TopModule == "module_login_reward" && LoadingScene._instance == null, 60f), "login reward not shown");
        Frames(1);
        Assert.True(Tap("MainScene/RootPanel/loginRewardPrefab(Clone)/btn_close"));
        Assert.True(RunUntil(() => TopModule == "module_home", 5f), "login reward not closed");
    }

    public GameObject Find(string path)
    {
        return Program.FindPath(path);
    }

    public bool Tap(string path)
    {
        GameObject go = Find(path);
        bool tapped = go != null && UICamera.Tap(go);
        Frames(1);
        return tapped;
    }

    public bool Type(string path, string text)
    {
        GameObject go = Find(path);
        return go != null && UICamera.Type(go, text);
    }

    public bool Send(string path, string method, string arg = null)
    {
        GameObject go = Find(path);
        return go != null && Program.Send(go, method, arg);
    }

    public string Screen()
    {
        return Program.Screen();
    }

    public void Notify(string name, object body = null)
    {
        ApplicationFacade.Instance.SendNotification(name, body);
        Frames(1);
    }

    public T Proxy<T>(string name) where T : class
    {
        return ApplicationFacade.Instance.RetrieveProxy(name) as T;
    }

    public string TopModule
    {
        get
        {
            ModuleStackProxy stack = Proxy<ModuleStackProxy>("ModuleStackProxy");
            return stack == null ? null : stack.PeekModule();
        }
    }

    /// <summary>The last request the game posted with this action, or null.</summary>
    public static System.Collections.Generic.Dictionary<string, string> Posted(string action)
    {
        lock (Server.Posted)
        {
            return Server.Posted.FindLast(f => f.ContainsKey("action") && f["action"] == action);
        }
    }
}
