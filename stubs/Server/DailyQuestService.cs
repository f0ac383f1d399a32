// Game server stand-in: the daily quests: info, claim and refresh.
using System.Text.Json.Nodes;

namespace Server
{
    public static class DailyQuestService
    {
        public static void Register(GameServer s)
        {
        }
    }
}
