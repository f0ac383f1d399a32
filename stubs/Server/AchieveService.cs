// Game server stand-in: achievements and their rewards.
using System.Text.Json.Nodes;

namespace Server
{
    public static class AchieveService
    {
        public static void Register(GameServer s)
        {
            s.On("AchieveService.getAchieve", r => new JsonObject { ["items"] = Quests(r, "achievements").DeepClone() });
            s.On("AchieveService.getAchieveReward", Claim);
        }

        /// <summary>A part of the quests' state ("quests" in the data file).</summary>
        internal static JsonNode Quests(Request r, string part)
        {
            return r.State["quests"][part];
        }

        /// <summary>A completed achievement's rewards, given once; it is then claimed.</summary>
        static JsonObject Claim(Request r)
        {
            foreach (JsonNode a in Quests(r, "achievements").AsArray())
            {
                if ((int)a["ID"] != r.Int("id")) continue;
                if ((bool)a["bClaimed"] || (int)a["CurrentStep"] < (int)a["TotalStep"]) return GameServer.Fail(2, "not claimable");
                a["bClaimed"] = true;
                foreach (JsonNode reward in a["Rewards"].AsArray()) Give(r, reward);
                return new JsonObject { ["bClaimSuccessfully"] = true, ["ID"] = r.Int("id"), ["playerInfo"] = r.Player.DeepClone() };
            }
            return GameServer.Fail(2, "no such achievement");
        }

        /// <summary>Gives one reward: its "card" as a new owned card, or its count to the player's field that "player" names.</summary>
        internal static void Give(Request r, JsonNode reward)
        {
            if (reward["card"] == null)
            {
                string field = (string)reward["player"];
                r.Player[field] = (int)r.Player[field] + (int)reward["count"];
                return;
            }
            CardService.Own(r, reward["card"].DeepClone().AsObject());
        }
    }
}
