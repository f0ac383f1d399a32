// Game server stand-in: the payout list and receipt verification.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace Server
{
    public static class PayService
    {
        public static void Register(GameServer s)
        {
            s.On("PayService.getPayouts", Payouts);
            s.On("PayService.verifyReceipt", Verify);
            s.On("ServerService.reportClientError", r =>
            {
                Console.Error.WriteLine("client error " + r["code"] + ": " + r["message"]);
                return null;
            });
        }

        public static JsonObject Pay(Request r)
        {
            return r.State["payment"].AsObject();
        }

        /// <summary>The packages on sale, each free card ("cardId") given as the card.</summary>
        static JsonObject Payouts(Request r)
        {
            JsonArray packages = Pay(r)["packages"].DeepClone().AsArray();
            foreach (JsonNode p in packages)
            {
                if (p["cardId"] != null) p["card"] = CardOf(r, (int)p["cardId"]);
            }
            return new JsonObject { ["result"] = new JsonObject { ["externalTrkid"] = Pay(r)["externalTrkid"].DeepClone(), ["packages"] = packages } };
        }

        /// <summary>
        /// Checks the store's signature of the receipt and that it is for the package posted; grants the
        /// package's gems, free card and reward cards (its items, type 2) once per store transaction
        /// ("alreadyactivated" after).
        /// </summary>
        static JsonObject Verify(Request r)
        {
            string data = r["response-data"] ?? string.Empty;
            string signature = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(data)));
            JsonObject receipt = null;
            try
            {
                receipt = JsonNode.Parse(data).AsObject();
            }
            catch (Exception)
            {
            }
            JsonObject package = null;
            foreach (JsonNode p in Pay(r)["packages"].AsArray())
            {
                if (p["payoutid"].ToString() == r["payoutid"]) package = p.AsObject();
            }
            if (receipt == null || signature != r["response-signature"] || package == null
                || (string)receipt["productId"] != r["productid"] || (string)package["itunes_productid"] != r["productid"])
            {
                return Result("false", r);
            }
            JsonArray done = Pay(r)["transactions"].AsArray();
            string transaction = (string)receipt["transactionId"];
            if (GameServer.Lists(done, transaction))
            {
                return Result("alreadyactivated", r);
            }
            done.Add(transaction);
            r.Player["gems"] = (int)r.Player["gems"] + (int)package["currency"];
            r.Player["lifeTimeSpent"] = ((int?)r.Player["lifeTimeSpent"] ?? 0) + r.Int("cents");
            JsonObject reply = Result("true", r);
            if (package["cardId"] != null)
            {
                reply["card"] = new JsonArray(GiveCard(r, (int)package["cardId"]));
            }
            if (package["items"] != null)
            {
                JsonArray coupon = new JsonArray();
                foreach (JsonNode item in package["items"].AsArray())
                {
                    for (int i = 0; i < (int)item["count"]; i++) GiveCard(r, (int)item["subtype"]);
                    coupon.Add(new JsonObject { ["card"] = CardOf(r, (int)item["subtype"]), ["count"] = item["count"].DeepClone() });
                }
                reply["couponReward"] = coupon;
            }
            reply["playerInfo"] = r.Player.DeepClone();
            return reply;
        }

        static JsonObject Result(string success, Request r)
        {
            return new JsonObject { ["result"] = new JsonObject { ["success"] = success }, ["gems"] = r.Player["gems"].DeepClone() };
        }

        /// <summary>A card of the card table at level 1.</summary>
        public static JsonObject CardOf(Request r, int id)
        {
            JsonObject card = r.State["gds"]["context"]["card"][id.ToString()].DeepClone().AsObject();
            card["level"] = 1;
            card["maxLevel"] = card["MaxLevel"].DeepClone();
            card["baseHP"] = card["HP"].DeepClone();
            card["baseATK"] = card["ATK"].DeepClone();
            card["exp"] = 0;
            return card;
        }

        /// <summary>Adds a level 1 card of the card table to the player's cards; returns it.</summary>
        public static JsonObject GiveCard(Request r, int id)
        {
            JsonObject card = CardOf(r, id);
            int gid = (int)r.State["nextGid"];
            r.State["nextGid"] = gid + 1;
            card["gid"] = gid;
            card["timestamp"] = GameServer.Now();
            r.State["cards"].AsArray().Add(card);
            r.Player["curCard"] = r.State["cards"].AsArray().Count;
            return card.DeepClone().AsObject();
        }
    }
}
