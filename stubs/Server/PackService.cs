// Game server stand-in: the card vault (the global inventory): goods waiting to be collected into the
// player's own items and cards.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Server
{
    public static class PackService
    {
        const int Item = 1, Card = 2;

        public static void Register(GameServer s)
        {
            s.On("PackService.getCardVault", r => new JsonObject { ["vault"] = Vault(r).DeepClone() });
            s.On("PackService.collectCardtoDeck", Collect);
        }

        static JsonArray Vault(Request r)
        {
            return r.State["vault"].AsArray();
        }

        /// <summary>
        /// Moves goods of the vault to the player: content's comma-separated "type_subtype:level:count" entries, or
        /// all of the vault without content; refused whole if the vault holds less of an entry. An item goes to the
        /// player's items, a card to the cards owned. The reply's added lists the goods moved.
        /// </summary>
        static JsonObject Collect(Request r)
        {
            List<KeyValuePair<JsonNode, int>> moves = new List<KeyValuePair<JsonNode, int>>();
            if (r["content"] == null)
            {
                foreach (JsonNode goods in Vault(r)) moves.Add(new KeyValuePair<JsonNode, int>(goods, (int)goods["count"]));
            }
            else
            {
                foreach (string entry in r["content"].Split(','))
                {
                    string[] part = entry.Split('_', ':');
                    int count = 0;
                    JsonNode goods = null;
                    if (part.Length == 4 && int.TryParse(part[3], out count))
                    {
                        foreach (JsonNode one in Vault(r))
                        {
                            if (one["type"].ToString() == part[0] && one["subtype"].ToString() == part[1] && one["level"].ToString() == part[2]) goods = one;
                        }
                    }
                    if (goods == null || count <= 0 || (int)goods["count"] < count) return GameServer.Fail(10170, "not in the vault");
                    moves.Add(new KeyValuePair<JsonNode, int>(goods, count));
                }
            }
            JsonArray added = new JsonArray();
            foreach (KeyValuePair<JsonNode, int> move in moves)
            {
                JsonNode goods = move.Key;
                int type = (int)goods["type"], subtype = (int)goods["subtype"];
                if (type == Item) r.State["items"][subtype.ToString()]["itemCount"] = (int)r.State["items"][subtype.ToString()]["itemCount"] + move.Value;
                for (int i = 0; type == Card && i < move.Value; i++) CardService.Add(r, subtype);
                goods["count"] = (int)goods["count"] - move.Value;
                if ((int)goods["count"] == 0) Vault(r).Remove(goods);
                added.Add(new JsonObject { ["type"] = type, ["subtype"] = subtype, ["count"] = move.Value });
            }
            return new JsonObject { ["added"] = added, ["playerInfo"] = r.Player.DeepClone() };
        }
    }
}
