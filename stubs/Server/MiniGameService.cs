// Game server stand-in: the mini game.
using System.Text.Json.Nodes;

namespace Server
{
    public static class MiniGameService
    {
        public static void Register(GameServer s)
        {
        }
    }
}
