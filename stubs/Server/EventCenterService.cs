// Game server stand-in: the event list.
using System.Text.Json.Nodes;

namespace Server
{
    public static class EventCenterService
    {
        public static void Register(GameServer s)
        {
        }
    }
}
