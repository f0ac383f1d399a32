// Game server stand-in: VIP packs, intro, gifts and buying VIP.
using System.Text.Json.Nodes;

namespace Server
{
    public static class VIPService
    {
        public static void Register(GameServer s)
        {
        }
    }
}
