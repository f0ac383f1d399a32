// Game server stand-in: the gift box.
using System.Text.Json.Nodes;

namespace Server
{
    public static class GiftBoxService
    {
        public static void Register(GameServer s)
        {
        }
    }
}
