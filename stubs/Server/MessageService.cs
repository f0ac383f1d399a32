// Game server stand-in: the system messages.
using System.Text.Json.Nodes;

namespace Server
{
    public static class MessageService
    {
        public static void Register(GameServer s)
        {
            s.On("MessageService.getMsg", r => new JsonObject { ["messages"] = AchieveService.Quests(r, "messages").DeepClone() });
        }
    }
}
