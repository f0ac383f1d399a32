// Game server stand-in: VIP packs, intro, gifts and buying VIP.
using System;
using System.Text.Json.Nodes;

namespace Server
{
    public static class VIPService
    {
        public static void Register(GameServer s)
        {
            s.On("GameService.getVIPPacks", Packs);
            s.On("GameService.vipIntroInfo", r => null);
            s.On("GameService.vipGiftInfo", Gifts);
            s.On("GameService.vipDrawMonthlyGift", ClaimMonthly);
            s.On("GameService.vipDrawWeeklyGift", ClaimWeekly);
            s.On("GameService.vipBuyVip", BuyVip);
        }

        /// <summary>The packs on sale, and the VIP items the player holds.</summary>
        static JsonObject Packs(Request r)
        {
            JsonArray items = new JsonArray();
            foreach (JsonNode pack in PayService.Pay(r)["vipPacks"].AsArray())
            {
                if ((string)pack["normalCost"] != string.Empty || (int)pack["itemCount"] > 0) items.Add(pack.DeepClone());
            }
            return new JsonObject { ["items"] = items };
        }

        /// <summary>
        /// Buys a VIP pack with its cost ("type:amount", type 0 gems), or uses one the player holds:
        /// its exp is added and its days are added to the time left.
        /// </summary>
        static JsonObject BuyVip(Request r)
        {
            JsonObject pack = null;
            foreach (JsonNode p in PayService.Pay(r)["vipPacks"].AsArray())
            {
                if ((int)p["itemId"] == r.Int("itemId")) pack = p.AsObject();
            }
            if (pack == null) return GameServer.Fail(20001, "no such VIP pack");
            if ((int)pack["itemCount"] > 0)
            {
                pack["itemCount"] = (int)pack["itemCount"] - 1;
            }
            else
            {
                string[] cost = ((string)pack["normalCost"]).Split(':');
                if (cost.Length != 2 || cost[0] != "0") return GameServer.Fail(20002, "VIP pack not held");
                int gems = (int)r.Player["gems"];
                if (gems < int.Parse(cost[1])) return GameServer.Fail(20003, "not enough gems");
                r.Player["gems"] = gems - int.Parse(cost[1]);
            }
            r.Player["VIPLeftSecs"] = Math.Max(0, (long)r.Player["VIPLeftSecs"]) + (int)pack["days"] * 86400L;
            r.Player["VIPEXPIncreament"] = (int)pack["exp"];
            SetExp(r, (int)r.Player["VIPEXP"] + (int)pack["exp"]);
            return new JsonObject { ["playerInfo"] = r.Player.DeepClone() };
        }

        /// <summary>
        /// The level is the number of thresholds ("vipLevels", total exp) reached; VIPEXPOfLV is the exp
        /// between this level and the next and VIPEXP_RAW the exp made of it (the last span when at the top).
        /// </summary>
        static void SetExp(Request r, int exp)
        {
            JsonArray levels = PayService.Pay(r)["vipLevels"].AsArray();
            int lv = 0;
            while (lv < levels.Count && exp >= (int)levels[lv]) lv++;
            int top = Math.Min(lv, levels.Count - 1);
            int from = top == 0 ? 0 : (int)levels[top - 1];
            r.Player["VIPEXP"] = exp;
            r.Player["VIPLV"] = lv;
            r.Player["VIPEXPOfLV"] = (int)levels[top] - from;
            r.Player["VIPEXP_RAW"] = Math.Min(exp, (int)levels[top]) - from;
        }

        static JsonObject Gifts(Request r)
        {
            JsonObject pay = PayService.Pay(r);
            DateTime now = DateTime.UtcNow;
            DateTime month = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc).AddMonths(1);
            JsonObject monthly = new JsonObject
            {
                ["LeftTimeInSecs"] = (int)(month - now).TotalSeconds,
                ["Packs"] = new JsonArray(Pack(r, MonthlyLevel(r), (int)pay["vipMonthly"]["cardId"], (string)pay["vipMonthly"]["claimed"] == MonthKey()))
            };
            JsonArray weeklyPacks = new JsonArray();
            foreach (JsonNode p in pay["vipWeekly"]["packs"].AsArray())
            {
                weeklyPacks.Add(Pack(r, (int)p["LV"], (int)p["cardId"], (string)pay["vipWeekly"]["claimed"] == WeekKey()));
            }
            JsonObject weekly = new JsonObject { ["LeftTimeInSecs"] = (int)(WeekStart().AddDays(7) - now).TotalSeconds, ["Packs"] = weeklyPacks };
            return new JsonObject { ["MonthlyPacks"] = monthly, ["WeeklyPacks"] = weekly };
        }

        static JsonObject Pack(Request r, int lv, int cardId, bool claimed)
        {
            JsonObject reward = new JsonObject { ["card"] = CardService.Define(r.State, cardId), ["count"] = 1 };
            return new JsonObject { ["LV"] = lv, ["bClaimed"] = claimed, ["Items"] = new JsonArray(reward) };
        }

        /// <summary>The monthly gift needs an active VIP of the first level that VIPMonthlyGift marks with 1.</summary>
        static JsonObject ClaimMonthly(Request r)
        {
            JsonObject gift = PayService.Pay(r)["vipMonthly"].AsObject();
            if ((long)r.Player["VIPLeftSecs"] <= 0 || (int)r.Player["VIPLV"] < MonthlyLevel(r)) return GameServer.Fail(20004, "VIP level too low");
            if ((string)gift["claimed"] == MonthKey()) return GameServer.Fail(20005, "already claimed");
            gift["claimed"] = MonthKey();
            CardService.Add(r, (int)gift["cardId"]);
            JsonObject reply = Gifts(r);
            reply["playerInfo"] = r.Player.DeepClone();
            return reply;
        }

        /// <summary>The weekly gift is the pack of the player's VIP level, for an active VIP.</summary>
        static JsonObject ClaimWeekly(Request r)
        {
            JsonObject gift = PayService.Pay(r)["vipWeekly"].AsObject();
            JsonNode pack = null;
            foreach (JsonNode p in gift["packs"].AsArray())
            {
                if ((int)p["LV"] == (int)r.Player["VIPLV"]) pack = p;
            }
            if ((long)r.Player["VIPLeftSecs"] <= 0 || pack == null) return GameServer.Fail(20004, "VIP level too low");
            if ((string)gift["claimed"] == WeekKey()) return GameServer.Fail(20005, "already claimed");
            gift["claimed"] = WeekKey();
            CardService.Add(r, (int)pack["cardId"]);
            return new JsonObject { ["playerInfo"] = r.Player.DeepClone() };
        }

        static int MonthlyLevel(Request r)
        {
            JsonArray marks = r.State["gds"]["context"]["VIPMonthlyGift"].AsArray();
            for (int i = 0; i < marks.Count; i++)
            {
                if ((int)marks[i] == 1) return i + 1;
            }
            return int.MaxValue;
        }

        static string MonthKey()
        {
            return DateTime.UtcNow.ToString("yyyy-MM");
        }

        static DateTime WeekStart()
        {
            DateTime today = DateTime.UtcNow.Date;
            return today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
        }

        static string WeekKey()
        {
            return WeekStart().ToString("yyyy-MM-dd");
        }
    }
}
