// Game server stand-in: the login reward.
using System.Text.Json.Nodes;

namespace Server
{
    public static class LoginRewardService
    {
        public static void Register(GameServer s)
        {
            s.On("UserService.getLoginReward", LoginReward);
        }

        /// <summary>
        /// The login reward run; today's bonus is given with the first ask (todayGot 1 then, else 0).
        /// </summary>
        static JsonObject LoginReward(Request r)
        {
            JsonNode login = AchieveService.Quests(r, "login");
            JsonArray days = login["days"].AsArray();
            int day = (int)login["day"];
            int todayGot = (bool)login["got"] ? 0 : 1;
            if (todayGot == 1)
            {
                login["got"] = true;
                JsonNode reward = days[day - 1]["reward"];
                foreach (string kind in new[] { "card", "extra" })
                {
                    foreach (JsonNode one in reward[kind]?.AsArray() ?? new JsonArray())
                    {
                        AchieveService.Give(r, kind == "card" ? new JsonObject { ["card"] = one.DeepClone() } : one);
                    }
                }
            }
            JsonObject run = new JsonObject
            {
                ["todayGot"] = todayGot,
                ["gds"] = days.DeepClone(),
                ["today"] = days[day - 1].DeepClone(),
                ["tomorrow"] = day < days.Count ? days[day].DeepClone() : null,
                ["TimeInSecForVIP"] = login["TimeInSecForVIP"].DeepClone()
            };
            JsonObject reply = new JsonObject { ["newLoginReward"] = run };
            if (todayGot == 1) reply["playerInfo"] = r.Player.DeepClone();
            return reply;
        }
    }
}
