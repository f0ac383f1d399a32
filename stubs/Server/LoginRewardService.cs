// Game server stand-in: the login reward.
using System.Text.Json.Nodes;

namespace Server
{
    public static class LoginRewardService
    {
        public static void Register(GameServer s)
        {
        }
    }
}
