// Game server stand-in: the cards owned: the card list and squads, card detail and card lock.
using System.Text.Json.Nodes;

namespace Server
{
    public static class CardService
    {
        public static void Register(GameServer s)
        {
        }
    }
}
