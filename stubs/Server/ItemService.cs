// Game server stand-in: the item shop, buying and using items, and packs.
using System.Text.Json.Nodes;

namespace Server
{
    public static class ItemService
    {
        public static void Register(GameServer s)
        {
        }
    }
}
