// Game server stand-in: the payout list and receipt verification.
using System.Text.Json.Nodes;

namespace Server
{
    public static class PayService
    {
        public static void Register(GameServer s)
        {
        }
    }
}
