// Game server stand-in: the item shop, buying and using items, the item table and the player's own inventory.
using System;
using System.Text.Json.Nodes;

namespace Server
{
    public static class ItemService
    {
        public static void Register(GameServer s)
        {
            s.On("ItemService.getItems", GetItems);
            s.On("ItemService.buyItem", Buy);
            s.On("ItemService.useItem", Use);
            s.On("ItemService.getItemConfig", GetItems);
            s.On("ItemService.getPrivateInventoryEx", GetItems);
            s.On("ItemService.useItemEx", Use);
            s.On("ItemService.unLockInventorySlots", UnlockPage);
        }

        /// <summary>Opens one more page of the player's inventory, up to its max.</summary>
        static JsonObject UnlockPage(Request r)
        {
            JsonObject pages = r.State["inventoryPages"].AsObject();
            if ((int)pages["open"] >= (int)pages["max"]) return GameServer.Fail(10153, "no page left to unlock");
            pages["open"] = (int)pages["open"] + 1;
            return null;
        }

        /// <summary>Every item with the player's count, its name, description and cost ("resource:amount").</summary>
        static JsonObject GetItems(Request r)
        {
            JsonArray items = new JsonArray();
            foreach (var item in r.State["items"].AsObject())
            {
                JsonObject one = item.Value.DeepClone().AsObject();
                one.Remove("use");
                items.Add(one);
            }
            return new JsonObject { ["items"] = items };
        }

        /// <summary>Buys itemCount of the item for its cost in the player's gems or gold.</summary>
        static JsonObject Buy(Request r)
        {
            JsonNode item = r.State["items"][r["itemId"] ?? string.Empty];
            int count = r.Int("itemCount");
            if (item == null || count <= 0) return GameServer.Fail(10150, "no such item");
            string[] cost = item["normalCost"].ToString().Split(':');
            int price = int.Parse(cost[1]) * count;
            if ((int)r.Player[cost[0]] < price) return GameServer.Fail(10151, "not enough " + cost[0]);
            r.Player[cost[0]] = (int)r.Player[cost[0]] - price;
            return Counted(r, item, count);
        }

        /// <summary>
        /// Uses itemCount of the item the player holds: each adds its "use" amounts to the player's values, a
        /// current value ("curAP") up to its max ("maxAP").
        /// </summary>
        static JsonObject Use(Request r)
        {
            JsonNode item = r.State["items"][r["itemId"] ?? string.Empty];
            int count = r.Int("itemCount");
            if (item == null || count <= 0 || (int)item["itemCount"] < count) return GameServer.Fail(10152, "not enough items");
            if (item["use"] != null)
            {
                foreach (var use in item["use"].AsObject())
                {
                    int value = (int)r.Player[use.Key] + (int)use.Value * count;
                    JsonNode max = use.Key.StartsWith("cur") ? r.Player["max" + use.Key.Substring(3)] : null;
                    r.Player[use.Key] = max == null ? value : Math.Min(value, (int)max);
                }
            }
            return Counted(r, item, -count);
        }

        static JsonObject Counted(Request r, JsonNode item, int change)
        {
            item["itemCount"] = (int)item["itemCount"] + change;
            JsonArray userItems = new JsonArray { new JsonObject { ["itemId"] = item["itemId"].DeepClone(), ["itemCount"] = item["itemCount"].DeepClone() } };
            return new JsonObject { ["userItems"] = userItems, ["playerInfo"] = r.Player.DeepClone() };
        }
    }
}
