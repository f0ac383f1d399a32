// Game server stand-in: the event list.
using System.Text.Json.Nodes;

namespace Server
{
    public static class EventCenterService
    {
        public static void Register(GameServer s)
        {
            s.On("EventCenterService.getEventList", EventList);
        }

        /// <summary>The events that are on: always-on ones and those not yet ended.</summary>
        static JsonObject EventList(Request r)
        {
            JsonArray items = new JsonArray();
            foreach (JsonNode e in AchieveService.Quests(r, "events").AsArray())
            {
                if ((bool)e["isAlways"] || (long)e["endTime"] > GameServer.Now()) items.Add(e.DeepClone());
            }
            return new JsonObject { ["EventItems"] = items };
        }
    }
}
