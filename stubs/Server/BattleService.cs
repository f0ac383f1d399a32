// Game server stand-in: boss and arena battles.
using System.Text.Json.Nodes;

namespace Server
{
    public static class BattleService
    {
        public static void Register(GameServer s)
        {
        }
    }
}
