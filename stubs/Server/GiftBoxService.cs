// Game server stand-in: the gift box.
using System.Linq;
using System.Text.Json.Nodes;

namespace Server
{
    public static class GiftBoxService
    {
        public static void Register(GameServer s)
        {
            s.On("GiftBoxService.getGifts", r => new JsonObject { ["gifts"] = Gifts(r).DeepClone() });
            s.On("GiftBoxService.receiveGift", r => Receive(r, Gifts(r).Where(g => (int)g["giftGid"] == r.Int("giftGid")).ToArray()));
            s.On("GiftBoxService.receiveAllGifts", r => Receive(r, Gifts(r).ToArray()));
        }

        static JsonArray Gifts(Request r)
        {
            return AchieveService.Quests(r, "gifts").AsArray();
        }

        /// <summary>Moves the gifts out of the box to the player.</summary>
        static JsonObject Receive(Request r, JsonNode[] gifts)
        {
            if (gifts.Length == 0) return GameServer.Fail(2, "no such gift");
            foreach (JsonNode g in gifts)
            {
                AchieveService.Give(r, g);
                Gifts(r).Remove(g);
            }
            return new JsonObject { ["received"] = gifts.Length, ["playerInfo"] = r.Player.DeepClone() };
        }
    }
}
