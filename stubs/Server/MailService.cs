// Game server stand-in: mail, notices, the blacklist and attachments.
using System.Text.Json.Nodes;

namespace Server
{
    public static class MailService
    {
        public static void Register(GameServer s)
        {
        }
    }
}
