// Game server stand-in: the summon offers, draws, VIP retries, recent draws and target cards.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Server
{
    public static class GachaService
    {
        static readonly Random random = new Random();

        public static void Register(GameServer s)
        {
            s.On("GachaService.getGacha", r => new JsonObject { ["gacha"] = Offers(r), ["banner"] = Banner(r), ["playerInfo"] = r.Player.DeepClone() });
            s.On("GachaService.doGacha", DoGacha);
            s.On("GachaService.doVipGachaRetry", Retry);
            s.On("GachaService.getGachaEvent", r => new JsonObject { ["events"] = Gacha(r)["events"].DeepClone() });
            s.On("GachaService.getTargetGacha", r =>
            {
                JsonArray cards = new JsonArray();
                foreach (JsonNode id in Pool(r, r["gachaId"])) cards.Add(CardService.Define(r.State, (int)id));
                return new JsonObject { ["cards"] = cards };
            });
        }

        static JsonObject Gacha(Request r)
        {
            return r.State["gacha"].AsObject();
        }

        /// <summary>The banners, each featured card ("cardId") given as the card.</summary>
        static JsonArray Banner(Request r)
        {
            JsonArray banner = Gacha(r)["banner"].DeepClone().AsArray();
            foreach (JsonNode b in banner) b["card"] = CardService.Define(r.State, (int)b["cardId"]);
            return banner;
        }

        static JsonArray Offers(Request r)
        {
            JsonArray offers = new JsonArray();
            foreach (JsonNode offer in Gacha(r)["offers"].AsArray()) offers.Add(Shown(offer));
            return offers;
        }

        /// <summary>
        /// An offer as the client reads it: a tier offer's tierCountDown is the seconds left to its end time,
        /// which its data's tierCountDown fixes when the offer is first shown.
        /// </summary>
        static JsonObject Shown(JsonNode offer)
        {
            JsonObject shown = offer.DeepClone().AsObject();
            if (offer["tierCountDown"] == null) return shown;
            if (offer["tierEnd"] == null) offer["tierEnd"] = GameServer.Now() + (int)offer["tierCountDown"];
            shown["tierCountDown"] = Math.Max(0, (long)offer["tierEnd"] - GameServer.Now());
            return shown;
        }

        static JsonObject Offer(Request r, string gachaId)
        {
            foreach (JsonNode offer in Gacha(r)["offers"].AsArray())
            {
                if ((string)offer["gachaId"] == gachaId) return offer.AsObject();
            }
            return null;
        }

        static JsonArray Pool(Request r, string gachaId)
        {
            return Gacha(r)["pools"][gachaId]?.AsArray() ?? new JsonArray();
        }

        /// <summary>What the player holds of a cost type: "gems", "friendpoint" or "item:&lt;itemId&gt;" (the items held).</summary>
        static int Have(Request r, string costType)
        {
            if (costType == "gems") return (int)r.Player["gems"];
            if (costType == "friendpoint") return (int)r.Player["friendPoint"];
            JsonNode item = Item(r, costType);
            return item == null ? 0 : (int)item["itemCount"];
        }

        static JsonNode Item(Request r, string costType)
        {
            return costType.StartsWith("item:") ? r.State["items"][costType.Substring(5)] : null;
        }

        static void Take(Request r, string costType, int count)
        {
            if (costType == "gems") r.Player["gems"] = (int)r.Player["gems"] - count;
            else if (costType == "friendpoint") r.Player["friendPoint"] = (int)r.Player["friendPoint"] - count;
            else Item(r, costType)["itemCount"] = Have(r, costType) - count;
        }

        /// <summary>
        /// Draws a card of the offer's pool; the target card, if the pool holds it, weighs addRate/10000 times
        /// as much as each other card.
        /// </summary>
        static int Draw(Request r, JsonObject offer, int targetId)
        {
            JsonArray pool = Pool(r, (string)offer["gachaId"]);
            double boost = (double)offer["addRate"] / 10000, total = 0;
            foreach (JsonNode id in pool) total += (int)id == targetId ? boost : 1;
            double pick = random.NextDouble() * total;
            foreach (JsonNode id in pool)
            {
                pick -= (int)id == targetId ? boost : 1;
                if (pick < 0) return (int)id;
            }
            return (int)pool[pool.Count - 1];
        }

        /// <summary>
        /// Draws keepTimes' count of cards ("autoFlag,count"); each draw is paid with the first cost type the
        /// player can still pay. A draw that cannot be paid refuses the whole summon, unless autoFlag is 1 and
        /// an earlier draw was paid: then the summon stops there.
        /// </summary>
        static JsonObject DoGacha(Request r)
        {
            JsonObject offer = Offer(r, r["gachaId"]);
            if (offer == null) return GameServer.Fail(10150, "no such offer");
            string[] keep = ((string)offer["keepTimes"]).Split(',');
            Dictionary<string, int> spend = new Dictionary<string, int>();
            int times = 0;
            for (int i = 0; i < int.Parse(keep[1]); i++)
            {
                string paid = null;
                foreach (JsonNode cost in offer["cost"].AsArray())
                {
                    string type = (string)cost["costType"];
                    int sum = (spend.ContainsKey(type) ? spend[type] : 0) + int.Parse((string)cost["costCount"]);
                    if (sum <= Have(r, type))
                    {
                        spend[type] = sum;
                        paid = type;
                        break;
                    }
                }
                if (paid == null)
                {
                    if (keep[0] == "1" && times > 0) break;
                    return GameServer.Fail(10152, "not enough to summon");
                }
                times++;
            }
            foreach (KeyValuePair<string, int> cost in spend) Take(r, cost.Key, cost.Value);
            JsonArray cards = new JsonArray(), gids = new JsonArray();
            for (int i = 0; i < times; i++)
            {
                JsonObject card = CardService.Add(r, Draw(r, offer, r.Int("targetId")));
                cards.Add(card.DeepClone());
                gids.Add((int)card["gid"]);
                Gacha(r)["events"].AsArray().Insert(0, new JsonObject { ["name"] = r.Player["name"].DeepClone(), ["cardId"] = card["id"].DeepClone(), ["time"] = GameServer.Now() });
            }
            Gacha(r)["last"] = new JsonObject { ["gachaId"] = offer["gachaId"].DeepClone(), ["gids"] = gids };
            JsonObject result = Result(r, offer, cards);
            if (offer["tierDraws"] != null) CountTier(r, offer, times, result);
            return result;
        }

        /// <summary>
        /// Counts a tier offer's draws. The draw that brings them to its tierDraws gives its tierRewards' cards
        /// (the reply's rewardItems) and puts the tier that follows it in the data's "tiers" in its place (the
        /// reply's nextTier).
        /// </summary>
        static void CountTier(Request r, JsonObject offer, int times, JsonObject result)
        {
            int drawn = ((int?)offer["tierDrawn"] ?? 0) + times;
            offer["tierDrawn"] = drawn;
            if (drawn < (int)offer["tierDraws"]) return;
            foreach (JsonNode reward in offer["tierRewards"].AsArray())
            {
                for (int i = 0; i < (int)reward["count"]; i++) CardService.Add(r, (int)reward["card"]["id"]);
            }
            JsonArray offers = Gacha(r)["offers"].AsArray();
            JsonNode next = Gacha(r)["tiers"][(string)offer["gachaId"]].DeepClone();
            offers[offers.IndexOf(offer)] = next;
            result["rewardItems"] = offer["tierRewards"].DeepClone();
            result["nextTier"] = Shown(next);
            result["playerInfo"] = r.Player.DeepClone();
        }

        static JsonObject Result(Request r, JsonObject offer, JsonArray cards)
        {
            JsonObject retry = Gacha(r)["retry"].AsObject();
            return new JsonObject
            {
                ["drop"] = new JsonObject { ["cardList"] = cards }, ["curGachaId"] = offer["gachaId"].DeepClone(),
                ["gachaCanRetry"] = offer["retry"].DeepClone(), ["gachaRetryCount"] = retry["left"].DeepClone(), ["gachaRetryMaxCount"] = retry["max"].DeepClone(),
                ["playerInfo"] = r.Player.DeepClone()
            };
        }

        /// <summary>
        /// Gives back a card of the last summon (cardId is its card id) for a new draw from the same offer, while
        /// the player has VIP time and retries left; each retry counts one.
        /// </summary>
        static JsonObject Retry(Request r)
        {
            JsonObject last = Gacha(r)["last"]?.AsObject(), retry = Gacha(r)["retry"].AsObject();
            if ((long)r.Player["VIPLeftSecs"] <= 0) return GameServer.Fail(10160, "no VIP time");
            if ((int)retry["left"] <= 0) return GameServer.Fail(10161, "no retries left");
            JsonObject offer = last == null ? null : Offer(r, (string)last["gachaId"]);
            if (offer == null || offer["retry"] == null || !(bool)offer["retry"]) return GameServer.Fail(10162, "nothing to retry");
            JsonArray gids = last["gids"].AsArray();
            for (int i = 0; i < gids.Count; i++)
            {
                JsonObject old = CardService.Owned(r.State, (int)gids[i]);
                if (old == null || (int)old["id"] != r.Int("cardId")) continue;
                CardService.Remove(r, (int)gids[i]);
                JsonObject card = CardService.Add(r, Draw(r, offer, r.Int("targetId")));
                gids[i] = (int)card["gid"];
                retry["left"] = (int)retry["left"] - 1;
                return Result(r, offer, new JsonArray(card.DeepClone()));
            }
            return GameServer.Fail(10162, "nothing to retry");
        }
    }
}
