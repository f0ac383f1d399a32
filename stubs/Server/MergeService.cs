// Game server stand-in: enhancing and evolving cards.
using System.Text.Json.Nodes;

namespace Server
{
    public static class MergeService
    {
        public static void Register(GameServer s)
        {
        }
    }
}
