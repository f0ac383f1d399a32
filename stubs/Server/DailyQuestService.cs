// Game server stand-in: the daily quests: info, claim and refresh.
using System.Text.Json.Nodes;

namespace Server
{
    public static class DailyQuestService
    {
        public static void Register(GameServer s)
        {
            s.On("DailyQuestService.getDailyQuestInfo", r => Daily(r).DeepClone().AsObject());
            s.On("DailyQuestService.claimDailyQuest", Claim);
            s.On("DailyQuestService.refreshDailyQuest", Refresh);
        }

        static JsonObject Daily(Request r)
        {
            return AchieveService.Quests(r, "daily").AsObject();
        }

        static JsonNode Mission(Request r)
        {
            foreach (JsonNode m in Daily(r)["m_mission"].AsArray())
            {
                if ((int)m["index"] == r.Int("index")) return m;
            }
            return null;
        }

        /// <summary>A completed mission's rewards, given once (claimState 1 claimable, 2 claimed).</summary>
        static JsonObject Claim(Request r)
        {
            JsonNode m = Mission(r);
            if (m == null || (int)m["claimState"] != 1) return GameServer.Fail(2, "not claimable");
            m["claimState"] = 2;
            foreach (JsonNode reward in m["rewards"].AsArray()) AchieveService.Give(r, reward);
            return new JsonObject { ["m_mission"] = m.DeepClone(), ["playerInfo"] = r.Player.DeepClone() };
        }

        /// <summary>Swaps an unclaimed mission for the next one of the pool, taking one swap.</summary>
        static JsonObject Refresh(Request r)
        {
            JsonObject daily = Daily(r);
            JsonNode m = Mission(r);
            JsonArray pool = daily["pool"].AsArray();
            if (m == null || (int)m["claimState"] == 2) return GameServer.Fail(2, "claimed");
            if ((int)daily["refreshCount"] <= 0 || pool.Count == 0) return GameServer.Fail(3, "no swaps left");
            JsonNode next = pool[0];
            pool.RemoveAt(0);
            next["index"] = r.Int("index");
            JsonArray missions = daily["m_mission"].AsArray();
            missions[missions.IndexOf(m)] = next;
            daily["refreshCount"] = (int)daily["refreshCount"] - 1;
            return new JsonObject { ["m_mission"] = next.DeepClone() };
        }
    }
}
