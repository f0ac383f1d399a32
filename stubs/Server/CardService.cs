// Game server stand-in: the cards owned: the card list and squads, card detail and card lock.
using System.Text.Json.Nodes;

namespace Server
{
    public static class CardService
    {
        public static void Register(GameServer s)
        {
            s.On("CardService.getCards", GetCards);
            s.On("CardService.getCardDetail", r =>
            {
                JsonObject card = Define(r.State, r.Int("cardId"));
                return card == null ? GameServer.Fail(10001, "no such card") : new JsonObject { ["detail"] = card };
            });
            s.On("CardService.toggleCardLock", r =>
            {
                JsonObject card = Owned(r.State, r.Int("gid"));
                if (card == null) return GameServer.Fail(10002, "no such card");
                card["lock_state"] = (int?)card["lock_state"] == 1 ? 0 : 1;
                return new JsonObject { ["lockcard"] = card.DeepClone() };
            });
        }

        /// <summary>The cards, the deck and the squads (the deck profile: twelve gids a squad, -1 for an empty slot).</summary>
        static JsonObject GetCards(Request r)
        {
            JsonArray options = new JsonArray();
            foreach (JsonNode squad in r.State["squads"].AsArray())
            {
                JsonArray deck = new JsonArray();
                for (int i = 0; i < 12; i++) deck.Add(i < squad.AsArray().Count ? (int)squad[i] : -1);
                options.Add(new JsonObject { ["name"] = (options.Count + 1).ToString(), ["deck"] = deck });
            }
            return new JsonObject
            {
                ["cards"] = r.State["cards"].DeepClone(),
                ["deck"] = r.State["deck"].DeepClone(),
                ["profileObj"] = new JsonObject { ["profileStr"] = new JsonObject { ["options"] = options }.ToJsonString() },
                ["playerInfo"] = r.Player.DeepClone()
            };
        }

        public static JsonObject Owned(JsonObject state, int gid)
        {
            foreach (JsonNode card in state["cards"].AsArray())
            {
                if ((int)card["gid"] == gid) return card.AsObject();
            }
            return null;
        }

        /// <summary>A card of the card table at level 1, as a card owned has it; null if the table has no such id.</summary>
        public static JsonObject Define(JsonObject state, int id)
        {
            JsonNode def = state["gds"]["context"]["card"][id.ToString()];
            if (def == null) return null;
            return new JsonObject
            {
                ["id"] = id, ["baseId"] = def["baseId"].DeepClone(), ["level"] = 1, ["maxLevel"] = def["MaxLevel"].DeepClone(),
                ["HP"] = def["HP"].DeepClone(), ["ATK"] = def["ATK"].DeepClone(), ["baseHP"] = def["HP"].DeepClone(), ["baseATK"] = def["ATK"].DeepClone(),
                ["skillId"] = def["skillId"].DeepClone(), ["clan"] = def["clan"].DeepClone(), ["gender"] = def["gender"].DeepClone(), ["cost"] = def["cost"].DeepClone(),
                ["star"] = def["star"].DeepClone(), ["exp"] = 0, ["EXP"] = 0, ["evolveLevel"] = def["evolveLevel"].DeepClone(),
                ["maxEvolveLevel"] = def["maxEvolveLevel"].DeepClone(), ["imgID"] = def["imgID"].DeepClone(), ["resType"] = def["resType"].DeepClone(), ["borderType"] = def["borderType"].DeepClone()
            };
        }

        /// <summary>Gives the player a new card of the card table; returns it.</summary>
        public static JsonObject Add(Request r, int id)
        {
            return Own(r, Define(r.State, id));
        }

        /// <summary>Gives the player a card, under a new gid; returns it.</summary>
        public static JsonObject Own(Request r, JsonObject card)
        {
            card["gid"] = NextGid(r);
            card["timestamp"] = GameServer.Now();
            r.State["cards"].AsArray().Add(card);
            r.Player["curCard"] = r.State["cards"].AsArray().Count;
            return card;
        }

        public static int NextGid(Request r)
        {
            int gid = (int)r.State["nextGid"];
            r.State["nextGid"] = gid + 1;
            return gid;
        }

        /// <summary>Takes a card from the player; returns whether it was owned.</summary>
        public static bool Remove(Request r, int gid)
        {
            JsonObject card = Owned(r.State, gid);
            if (card == null) return false;
            r.State["cards"].AsArray().Remove(card);
            r.Player["curCard"] = r.State["cards"].AsArray().Count;
            return true;
        }
    }
}
