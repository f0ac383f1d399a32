// Game server stand-in: the mini game.
using System.Text.Json.Nodes;

namespace Server
{
    public static class MiniGameService
    {
        public static void Register(GameServer s)
        {
            s.On("MiniGameService.getMiniGame", r => Reply(r, Game(r)));
            s.On("MiniGameService.playMiniGame", Play);
            s.On("MiniGameService.keepReward", r => Settle(r, true));
            s.On("MiniGameService.dismissReward", r => Settle(r, false));
        }

        static JsonNode Game(Request r)
        {
            return AchieveService.Quests(r, "minigames")[r["gameId"] ?? string.Empty];
        }

        static JsonObject Reply(Request r, JsonNode game)
        {
            if (game == null) return GameServer.Fail(2, "no such game");
            return new JsonObject { ["gameId"] = r.Int("gameId"), ["plays"] = game["plays"].DeepClone(), ["reward"] = game["pending"]?.DeepClone(), ["playerInfo"] = r.Player.DeepClone() };
        }

        /// <summary>A play opens the chosen position: its reward waits to be kept or dismissed.</summary>
        static JsonObject Play(Request r)
        {
            JsonNode game = Game(r);
            if (game == null) return GameServer.Fail(2, "no such game");
            JsonArray positions = game["positions"].AsArray();
            int position = r.Int("position");
            if ((int)game["plays"] <= 0 || game["pending"] != null || position < 0 || position >= positions.Count) return GameServer.Fail(3, "cannot play");
            game["plays"] = (int)game["plays"] - 1;
            game["pending"] = positions[position].DeepClone();
            return Reply(r, game);
        }

        /// <summary>The waiting reward goes to the player when kept, and is dropped when dismissed.</summary>
        static JsonObject Settle(Request r, bool keep)
        {
            JsonNode game = Game(r);
            if (game == null || game["pending"] == null) return GameServer.Fail(2, "no reward");
            if (keep) AchieveService.Give(r, game["pending"]);
            game["pending"] = null;
            return Reply(r, game);
        }
    }
}
