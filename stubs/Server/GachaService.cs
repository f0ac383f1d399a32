// Game server stand-in: the summon offers, draws, VIP retries, recent draws and target cards.
using System.Text.Json.Nodes;

namespace Server
{
    public static class GachaService
    {
        public static void Register(GameServer s)
        {
        }
    }
}
