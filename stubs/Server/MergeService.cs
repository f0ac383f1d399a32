// Game server stand-in: enhancing and evolving cards, and the card list with the squads for the deck
// editor and the evolve screen.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Server
{
    public static class MergeService
    {
        public static void Register(GameServer s)
        {
            s.On("CardService.getCardsEnhance", r => new JsonObject { ["cards"] = r.State["cards"].DeepClone(), ["deck"] = r.State["deck"].DeepClone() });
            s.On("CardService.enhanceCard", Enhance);
            s.On("CardService.evolveCard", Evolve);
        }

        /// <summary>
        /// Feeds the enhancer cards to the enhanced one: each adds rare.BaseExp times its evolve level's
        /// BaseExp plus 0.7 of all the experience it holds (or its special enhance's levels or
        /// experience), and the VIP bonus; the levels gained raise HP and ATK by the growth table. The
        /// gold is paid and the fed cards are gone.
        /// </summary>
        static JsonObject Enhance(Request r)
        {
            JsonObject leader = CardService.Owned(r.State, r.Int("enhanced"));
            List<JsonObject> feeders = new List<JsonObject>();
            foreach (string gid in (r["enhancer"] ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                JsonObject feeder = CardService.Owned(r.State, int.Parse(gid));
                if (feeder == null || feeder == leader || InDeck(r, feeder) || (int?)feeder["lock_state"] == 1) return GameServer.Fail(10110, "card can not be fed");
                feeders.Add(feeder);
            }
            if (leader == null || feeders.Count == 0) return GameServer.Fail(10110, "card can not be fed");
            JsonObject gds = r.State["gds"]["context"].AsObject();
            int star = (int)leader["star"];
            float cost = (float)gds["rare"][star.ToString()]["BaseMergeCost"] + (float)Grow(r, (int)leader["level"])["targetprice"];
            foreach (JsonObject feeder in feeders)
            {
                float price = (float?)Grow(r, (int)feeder["level"])["feederprice" + feeder["star"]] ?? 0;
                cost += price > 0 ? price : (float)Grow(r, (int)feeder["level"])["feederprice"];
            }
            if ((int)cost > (int)r.Player["gold"]) return GameServer.Fail(10111, "not enough gold");

            JsonObject old = leader.DeepClone().AsObject();
            int maxLevel = (int)gds["card"][leader["id"].ToString()]["MaxLevel"];
            int vipLevel = (int)r.Player["VIPLV"];
            JsonArray bonuses = gds["VIPCardEnhanceBonus"] as JsonArray;
            int vip = vipLevel > 0 && bonuses != null && vipLevel <= bonuses.Count ? (int)bonuses[vipLevel - 1] : 0;
            int level = (int)leader["level"], exp = (int)leader["exp"], byVip = 0;
            foreach (JsonObject feeder in feeders)
            {
                if (level < maxLevel)
                {
                    JsonNode special = gds["specialEnhance"]?[feeder["id"].ToString()];
                    if (special == null)
                    {
                        float total = (int)feeder["exp"];
                        for (int i = 1; i < (int)feeder["level"]; i++) total += GrowExp(r, i, (int)feeder["star"]);
                        exp += (int)(float)((float)gds["rare"][feeder["star"].ToString()]["BaseExp"] * (float)gds["evolveLevel"][feeder["evolveLevel"].ToString()]["BaseExp"] + (int)total * 0.7);
                    }
                    else if ((int)special["addLvl"] != 0)
                    {
                        level = Math.Min(maxLevel, level + (int)special["addLvl"]);
                        exp = 0;
                    }
                    else
                    {
                        exp += (int)(float)special["addExp"];
                    }
                    exp += vip;
                    byVip += vip;
                    for (; level < maxLevel && exp >= GrowExp(r, level, star); level++) exp -= (int)GrowExp(r, level, star);
                }
                r.State["cards"].AsArray().Remove(feeder);
            }
            leader["level"] = level;
            leader["exp"] = level < maxLevel ? exp : 1;
            leader["EXP"] = level < maxLevel ? (int)GrowExp(r, level, star) : 1;
            string[] growType = gds["card"][leader["id"].ToString()]["GrowType"].ToString().Split(',');
            leader["HP"] = Grown(r, (int)leader["baseHP"], growType[0], level);
            leader["ATK"] = Grown(r, (int)leader["baseATK"], growType.Length > 1 ? growType[1] : growType[0], level);
            r.Player["gold"] = (int)r.Player["gold"] - (int)cost;
            r.Player["curCard"] = r.State["cards"].AsArray().Count;
            return new JsonObject { ["oldCard"] = old, ["newCard"] = leader.DeepClone(), ["EXPByVIP"] = byVip, ["playerInfo"] = r.Player.DeepClone() };
        }

        /// <summary>
        /// Evolves the leader with a sacrifice of the same card into its next evolve card, which gets the
        /// next card's HP and ATK plus 10% of each card's (5% below its max level); the gold is paid and
        /// the pair is gone.
        /// </summary>
        static JsonObject Evolve(Request r)
        {
            JsonObject leader = CardService.Owned(r.State, r.Int("leader")), sacrifice = CardService.Owned(r.State, r.Int("sacrifice"));
            if (leader == null || sacrifice == null || leader == sacrifice || (int)leader["id"] != (int)sacrifice["id"]
                || (int)leader["evolveLevel"] >= (int)leader["maxEvolveLevel"])
                return GameServer.Fail(10120, "cards can not evolve");
            if ((int?)sacrifice["lock_state"] == 1 || InDeck(r, sacrifice)) return GameServer.Fail(10121, "card is locked or in a party");
            JsonObject gds = r.State["gds"]["context"].AsObject();
            int cost = (int)((float)gds["rare"][leader["star"].ToString()]["BaseEvolveCost"] + (float)Grow(r, (int)leader["level"])["fatherprice"] + (float)Grow(r, (int)sacrifice["level"])["motherprice"]);
            if (cost > (int)r.Player["gold"]) return GameServer.Fail(10111, "not enough gold");
            JsonObject next = gds["card"][gds["card"][leader["id"].ToString()]["nextEvolve"].ToString()].AsObject();
            int gid = CardService.NextGid(r);
            JsonObject card = new JsonObject { ["gid"] = gid };
            foreach (string field in new[] { "id", "baseId", "skillId", "clan", "gender", "cost", "star", "evolveLevel", "maxEvolveLevel", "imgID" }) card[field] = next[field].DeepClone();
            card["level"] = 1;
            card["maxLevel"] = next["MaxLevel"].DeepClone();
            card["HP"] = (int)(Share(leader) * (int)leader["HP"] + Share(sacrifice) * (int)sacrifice["HP"] + (int)next["HP"]);
            card["ATK"] = (int)(Share(leader) * (int)leader["ATK"] + Share(sacrifice) * (int)sacrifice["ATK"] + (int)next["ATK"]);
            card["baseHP"] = card["HP"].DeepClone();
            card["baseATK"] = card["ATK"].DeepClone();
            card["exp"] = 0;
            card["EXP"] = (int)GrowExp(r, 1, (int)next["star"]);
            card["timestamp"] = GameServer.Now();
            JsonArray cards = r.State["cards"].AsArray();
            cards.Insert(cards.IndexOf(leader), card);
            cards.Remove(leader);
            cards.Remove(sacrifice);
            JsonArray deck = r.State["deck"].AsArray();
            for (int i = 0; i < deck.Count; i++)
            {
                if ((int)deck[i] == (int)leader["gid"]) deck[i] = gid;
            }
            r.Player["gold"] = (int)r.Player["gold"] - cost;
            r.Player["curCard"] = cards.Count;
            return new JsonObject { ["newCard"] = card.DeepClone(), ["playerInfo"] = r.Player.DeepClone() };
        }

        static bool InDeck(Request r, JsonObject card)
        {
            return GameServer.Lists(r.State["deck"], card["gid"].ToString());
        }

        static JsonNode Grow(Request r, int level)
        {
            return r.State["gds"]["context"]["grow"][level.ToString()];
        }

        /// <summary>The experience from a level to the next for a card of that star (the star's column, else "exp").</summary>
        static float GrowExp(Request r, int level, int star)
        {
            float exp = (float?)Grow(r, level)["exp" + star] ?? 0;
            return exp > 0 ? exp : (float)Grow(r, level)["exp"];
        }

        /// <summary>A base value raised by the growth column's multiplier of every level up to level.</summary>
        static int Grown(Request r, int value, string column, int level)
        {
            float grown = value;
            for (int i = 1; i <= level; i++) grown *= (float)Grow(r, i)[column];
            return (int)grown;
        }

        static float Share(JsonObject card)
        {
            return (int)card["level"] == (int)card["maxLevel"] ? 0.10f : 0.05f;
        }
    }
}
