// Game server stand-in: an HTTP server on 127.0.0.1 that keeps one player's state in memory, loaded
// from its data file, and answers each action the client posts (the form field "action") from it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace Server
{
    public class GameServer
    {
        readonly string dataFile;
        readonly Dictionary<string, Func<Request, JsonObject>> actions = new Dictionary<string, Func<Request, JsonObject>>();
        readonly object gate = new object();
        HttpListener listener;

        public JsonObject State { get; private set; }
        public string Url { get; private set; }

        /// <summary>Every action posted so far, with its form fields, in order.</summary>
        public readonly List<Dictionary<string, string>> Posted = new List<Dictionary<string, string>>();

        public GameServer(string dataFile)
        {
            this.dataFile = dataFile;
            Reset();
            GameService.Register(this);
            GachaService.Register(this);
            CardService.Register(this);
            MergeService.Register(this);
            ItemService.Register(this);
            PackService.Register(this);
            GuildService.Register(this);
            BattleService.Register(this);
            MailService.Register(this);
            AchieveService.Register(this);
            DailyQuestService.Register(this);
            EventCenterService.Register(this);
            MessageService.Register(this);
            GiftBoxService.Register(this);
            ThirdPartService.Register(this);
            MiniGameService.Register(this);
            LoginRewardService.Register(this);
            PayService.Register(this);
            VIPService.Register(this);
        }

        /// <summary>Loads the player's state from the data file again.</summary>
        public void Reset()
        {
            lock (gate)
            {
                State = JsonNode.Parse(File.ReadAllText(dataFile)).AsObject();
                lock (Posted) Posted.Clear();
            }
        }

        public void On(string action, Func<Request, JsonObject> handler)
        {
            actions[action] = handler;
        }

        public void Start(int port)
        {
            Url = "http://127.0.0.1:" + port + "/";
            listener = new HttpListener();
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        /// <summary>Answers one request; one whose connection is closed first (the server stopped, the client gone) gets no reply.</summary>
        void Answer(HttpListenerContext context)
        {
            try
            {
                Reply(context);
            }
            catch (Exception e) when (e is ObjectDisposedException || e is HttpListenerException || e is IOException)
            {
            }
        }

        void Reply(HttpListenerContext context)
        {
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            Dictionary<string, string> form = ParseForm(body);
            foreach (string key in context.Request.QueryString.AllKeys)
            {
                if (key != null && !form.ContainsKey(key)) form[key] = context.Request.QueryString[key];
            }
            JsonObject reply;
            lock (gate)
            {
                lock (Posted) Posted.Add(form);
                reply = Handle(form);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
            context.Response.ContentType = "application/json";
            context.Response.KeepAlive = false;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        JsonObject Handle(Dictionary<string, string> form)
        {
            string action;
            form.TryGetValue("action", out action);
            Func<Request, JsonObject> handler;
            JsonObject reply;
            if (action == null || !actions.TryGetValue(action, out handler))
            {
                reply = Fail(1, "unknown action");
            }
            else
            {
                Recovery.Apply(State, null);
                reply = handler(new Request(form, State, Url)) ?? new JsonObject();
                Recovery.Apply(State, reply["playerInfo"] as JsonObject);
            }
            if (!reply.ContainsKey("success")) reply["success"] = true;
            if (!reply.ContainsKey("code")) reply["code"] = 0;
            reply["action"] = action;
            reply["requsettime"] = Now();
            return reply;
        }

        static Dictionary<string, string> ParseForm(string body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = Uri.UnescapeDataString((eq < 0 ? pair : pair.Substring(0, eq)).Replace('+', ' '));
                string value = eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                form[key] = value;
            }
            return form;
        }

        public static JsonObject Fail(int code, string message)
        {
            return new JsonObject { ["success"] = false, ["code"] = code, ["message"] = message };
        }

        /// <summary>Whether a JSON array holds the value.</summary>
        public static bool Lists(JsonNode array, string value)
        {
            foreach (JsonNode item in array.AsArray())
            {
                if (item != null && item.ToString() == value) return true;
            }
            return false;
        }

        public static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
