// Game server stand-in: achievements and their rewards.
using System.Text.Json.Nodes;

namespace Server
{
    public static class AchieveService
    {
        public static void Register(GameServer s)
        {
        }
    }
}
