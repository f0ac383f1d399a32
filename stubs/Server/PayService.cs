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
                if (p["cardId"] != null) p["card"] = CardService.Define(r.State, (int)p["cardId"]);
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
                reply["card"] = new JsonArray(CardService.Add(r, (int)package["cardId"]).DeepClone());
            }
            if (package["items"] != null)
            {
                JsonArray coupon = new JsonArray();
                foreach (JsonNode item in package["items"].AsArray())
                {
                    for (int i = 0; i < (int)item["count"]; i++) CardService.Add(r, (int)item["subtype"]);
                    coupon.Add(new JsonObject { ["card"] = CardService.Define(r.State, (int)item["subtype"]), ["count"] = item["count"].DeepClone() });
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
    }
}
