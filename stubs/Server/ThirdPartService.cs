// Game server stand-in: the Google quest token and completion.
using System.Text.Json.Nodes;

namespace Server
{
    public static class ThirdPartService
    {
        public static void Register(GameServer s)
        {
        }
    }
}
