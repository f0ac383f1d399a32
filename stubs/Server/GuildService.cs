// Game server stand-in: the guild boss raid: view, unleash, battle, result and dice roll.
using System.Text.Json.Nodes;

namespace Server
{
    public static class GuildService
    {
        public static void Register(GameServer s)
        {
        }
    }
}
