// Game server stand-in: the start's actions: server URL and time, the game data and string tables,
// the loading and OTA reports, the seed refresh and the string-key report.
using System;
using System.Text.Json.Nodes;

namespace Server
{
    public static class GameService
    {
        public static void Register(GameServer s)
        {
            s.On("GameService.getURL", r => new JsonObject { ["serverUrl"] = r.BaseUrl, ["appUrl"] = r.BaseUrl, ["cdnUrl"] = r.BaseUrl });
            s.On("GameService.getServerTime", r => new JsonObject { ["time"] = GameServer.Now(), ["seed"] = Seed(r) });
            s.On("GameService.upgrade", r => new JsonObject { ["gds"] = r.State["gds"].DeepClone(), ["str"] = r.State["strings"].DeepClone() });
            s.On("GameService.reportLoadingComplete", r => null);
            s.On("GameService.reportOTAComplete", r => null);
            s.On("GameService.updateSeed", r => new JsonObject { ["time"] = GameServer.Now(), ["seed"] = Seed(r) });
            s.On("GameService.gotStringKeys", r => null);
            s.On("GameService.commonBILog", r => null);
            s.On("UserService.signIn", SignIn);
            s.On("HomeService.loadInfo", r => new JsonObject { ["playerInfo"] = r.Player.DeepClone() });
        }

        static int Seed(Request r)
        {
            int seed = (int)r.State["seed"] + 1;
            r.State["seed"] = seed;
            return seed;
        }

        /// <summary>
        /// Signs the player in by the mobile id typed on the loading screen; a mobile id that the data
        /// file lists as in maintenance answers 2002 with the time left, a banned one 3001 with the ban's.
        /// </summary>
        static JsonObject SignIn(Request r)
        {
            string mobileId = r["mobileId"] ?? string.Empty;
            JsonObject maintenance = r.State["maintenance"].AsObject();
            if (GameServer.Lists(maintenance["mobileIds"], mobileId))
            {
                JsonObject reply = GameServer.Fail(2002, "maintenance");
                reply["extra"] = new JsonObject { ["maintainanceRemain"] = (int)maintenance["remain"] };
                return reply;
            }
            JsonObject ban = r.State["banned"].AsObject();
            if (GameServer.Lists(ban["mobileIds"], mobileId))
            {
                JsonObject reply = GameServer.Fail(3001, "banned");
                reply["extra"] = new JsonObject { ["banDownCount"] = (int)ban["remain"] };
                return reply;
            }
            string session = Guid.NewGuid().ToString("N");
            r.State["sessionId"] = session;
            r.Player["UDID"] = mobileId;
            return new JsonObject { ["sessionId"] = session, ["naid"] = r.Player["uid"].DeepClone(), ["playerInfo"] = r.Player.DeepClone() };
        }
    }
}
