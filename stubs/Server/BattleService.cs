// Game server stand-in: boss and arena battles, the arena list, and the round-by-round record that
// every battle reply carries.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Server
{
    public static class BattleService
    {
        public static void Register(GameServer s)
        {
            s.On("BossService.battle", BossBattle);
            s.On("PVPService.battle", ArenaBattle);
            s.On("PVPService.getBigArena", BigArena);
        }

        /// <summary>One squad in a fight: its cards, combos, HP and attack; a boss is one squad with no cards.</summary>
        class Squad
        {
            public string name;
            public int hp, atk;
            public JsonArray cards = new JsonArray(), combos = new JsonArray();
        }

        /// <summary>A quest boss fight: takes the BP the boss asks (its costLimit caps the deck's cost) and fights it.</summary>
        static JsonObject BossBattle(Request r)
        {
            JsonObject boss = Find(r.State["guildBoss"]["pveBosses"], "battleId", r["battleId"]);
            if (boss == null || (bool)boss["isDead"]) return GameServer.Fail(10101, "no such boss");
            if (!TakeBP(r, (int)boss["costLimit"])) return GameServer.Fail(10102, "not enough BP");
            int left;
            JsonObject battle = BossFight(r, boss, out left);
            boss["HP"] = left;
            boss["isDead"] = left == 0;
            return new JsonObject { ["battle"] = battle, ["source"] = r["source"], ["playerInfo"] = r.Player.DeepClone() };
        }

        /// <summary>
        /// An arena fight against a rival: takes the rival's entry cost (1 arena tickets, item 3; 2 gold;
        /// 3 gems; 4 free; any other type is the id of the item it takes) and fights the rival's deck.
        /// </summary>
        static JsonObject ArenaBattle(Request r)
        {
            JsonObject rival = Find(r.State["guildBoss"]["rivals"], "uid", r["uid"]);
            if (rival == null) return GameServer.Fail(10103, "no such rival");
            int cost = (int)rival["costValue"], type = (int)rival["costType"];
            string resource = type == 2 ? "gold" : type == 3 ? "gems" : null;
            if (resource != null)
            {
                if ((int)r.Player[resource] < cost) return GameServer.Fail(10104, "not enough " + resource);
                r.Player[resource] = (int)r.Player[resource] - cost;
            }
            else if (type != 4)
            {
                JsonNode item = r.State["items"][(type == 1 ? 3 : type).ToString()];
                if (item == null || (int)item["itemCount"] < cost) return GameServer.Fail(10152, "not enough items");
                item["itemCount"] = (int)item["itemCount"] - cost;
            }
            List<Squad> rivalSquads = new List<Squad>();
            JsonArray deck = rival["deck"].AsArray();
            for (int i = 0; i < 3; i++)
            {
                Squad squad = new Squad { name = "squad" + (i + 1) };
                for (int j = i * 4; j < Math.Min(deck.Count, i * 4 + 4); j++)
                {
                    squad.cards.Add(r.State["gds"]["context"]["card"][deck[j].ToString()].DeepClone());
                }
                rivalSquads.Add(squad);
            }
            JsonObject battle = Fight(r, DeckSquads(r), Arm(r, rivalSquads), "rival");
            return new JsonObject { ["battle"] = battle, ["playerInfo"] = r.Player.DeepClone() };
        }

        /// <summary>The current big arena and its small arenas; a Level, Cost or Clan requirement is locked when the player is outside its range.</summary>
        static JsonObject BigArena(Request r)
        {
            JsonObject arena = r.State["guildBoss"]["arena"].DeepClone().AsObject();
            foreach (JsonNode child in arena["children"].AsArray())
            {
                foreach (JsonNode limit in child["limit"].AsArray())
                {
                    string field = (string)limit["type"] == "Level" ? "level" : (string)limit["type"] == "Cost" ? "totalCost" : (string)limit["type"] == "Clan" ? "clan" : null;
                    if (field == null) continue;
                    int value = (int)r.Player[field];
                    limit["locked"] = value < (int)limit["min"] || value > (int)limit["max"];
                }
            }
            return arena;
        }

        public static JsonObject Find(JsonNode list, string key, string value)
        {
            foreach (JsonNode item in list.AsArray())
            {
                if (item[key].ToString() == value) return item.AsObject();
            }
            return null;
        }

        /// <summary>Takes the BP a fight needs: the deck's cost, capped by a positive limit; false when the player has too little.</summary>
        public static bool TakeBP(Request r, int costLimit)
        {
            int total = (int)r.Player["totalCost"];
            int cost = costLimit > 0 ? Math.Min(costLimit, total) : total;
            if ((int)r.Player["curBP"] < cost) return false;
            r.Player["curBP"] = (int)r.Player["curBP"] - cost;
            return true;
        }

        /// <summary>The record of the player's deck fighting a boss (BossItemVO's fields); hpLeft is the boss's HP after it.</summary>
        public static JsonObject BossFight(Request r, JsonObject boss, out int hpLeft)
        {
            List<Squad> side = new List<Squad> { new Squad { name = "boss", hp = (int)boss["HP"], atk = (int)boss["ATK"] } };
            JsonObject battle = Fight(r, DeckSquads(r), side, "boss");
            battle["boss"] = boss.DeepClone();
            hpLeft = side[0].hp;
            return battle;
        }

        /// <summary>The player's deck as three squads: deck slot i holds a card of squad i/4.</summary>
        static List<Squad> DeckSquads(Request r)
        {
            List<Squad> squads = new List<Squad>();
            JsonArray deck = r.State["deck"].AsArray();
            for (int i = 0; i < 3; i++)
            {
                Squad squad = new Squad { name = "squad" + (i + 1) };
                for (int j = i * 4; j < Math.Min(deck.Count, i * 4 + 4); j++)
                {
                    squad.cards.Add(Find(r.State["cards"], "gid", deck[j].ToString()).DeepClone());
                }
                squads.Add(squad);
            }
            return Arm(r, squads);
        }

        /// <summary>Sums each squad's HP and ATK and finds its combos: a combo skill whose special base ids all stand in the squad.</summary>
        static List<Squad> Arm(Request r, List<Squad> squads)
        {
            foreach (Squad squad in squads)
            {
                List<string> bases = new List<string>();
                foreach (JsonNode card in squad.cards)
                {
                    squad.hp += (int)card["HP"];
                    squad.atk += (int)card["ATK"];
                    bases.Add(card["baseId"].ToString());
                }
                foreach (JsonNode card in squad.cards)
                {
                    JsonNode skill = Skill(r, card);
                    if ((string)skill["skillType"] != "combo" || Lists(squad.combos, (int)skill["skillId"])) continue;
                    if (Array.TrueForAll(((string)skill["switchSpecial"]).Split(','), bases.Contains))
                    {
                        squad.combos.Add(new JsonObject { ["skill"] = (int)skill["skillId"], ["cards"] = new JsonArray((int)card["id"]), ["target"] = squad.name, ["skillType"] = new JsonArray("ATKEffect") });
                    }
                }
            }
            return squads;
        }

        static JsonNode Skill(Request r, JsonNode card)
        {
            return r.State["gds"]["context"]["skill"][card["skillId"].ToString()];
        }

        static bool Lists(JsonArray skills, int skill)
        {
            foreach (JsonNode s in skills)
            {
                if ((int)s["skill"] == skill) return true;
            }
            return false;
        }

        /// <summary>
        /// The fight, round by round: the sides take turns, the player's side first; the attacker is
        /// the next living squad in turn, the defender the first living one. An attack does the
        /// squad's ATK, plus a fifth of the ATK of the first card of each "atk" skill that triggers on attack (the same skill does not stack), plus
        /// a tenth of the squad's ATK for each combo. The player wins when no rival squad is left
        /// within 30 rounds.
        /// </summary>
        static JsonObject Fight(Request r, List<Squad> self, List<Squad> rival, string rivalTeam)
        {
            JsonArray rounds = new JsonArray();
            int[] next = new int[2];
            for (int n = 0; n < 30 && Alive(self) != null && Alive(rival) != null; n++)
            {
                bool selfTurn = n % 2 == 0;
                List<Squad> attackers = selfTurn ? self : rival;
                Squad a;
                do
                {
                    a = attackers[next[n % 2]++ % attackers.Count];
                }
                while (a.hp <= 0);
                Squad d = Alive(selfTurn ? rival : self);
                string team = selfTurn ? "self" : rivalTeam;
                JsonArray skills = new JsonArray(), combos = new JsonArray();
                int damage = a.atk;
                foreach (JsonNode card in a.cards)
                {
                    JsonNode skill = Skill(r, card);
                    if ((string)skill["skillType"] != "atk" || (string)skill["whenTrigger"] != "attack" || Lists(skills, (int)skill["skillId"])) continue;
                    damage += Boost(skills, (int)skill["skillId"], (int)card["id"], team, a.name, (int)card["ATK"] / 5);
                }
                foreach (JsonNode combo in a.combos)
                {
                    damage += Boost(combos, (int)combo["skill"], 0, team, a.name, a.atk / 10);
                }
                d.hp = Math.Max(0, d.hp - damage);
                rounds.Add(new JsonObject
                {
                    ["attackTeam"] = team, ["attackSquad"] = a.name, ["defendTeam"] = selfTurn ? rivalTeam : "self", ["defendSquad"] = d.name,
                    ["hurtHP"] = -damage, ["skills"] = skills, ["combos"] = combos
                });
            }
            return new JsonObject
            {
                ["selfSquads"] = Squads(self), ["selfCombos"] = Combos(self), ["rivalSquads"] = Squads(rival), ["rivalCombos"] = Combos(rival),
                ["rounds"] = rounds, ["winner"] = Alive(rival) == null ? "self" : rivalTeam
            };
        }

        static int Boost(JsonArray list, int skill, int card, string team, string squad, int atk)
        {
            list.Add(new JsonObject { ["skill"] = skill, ["card"] = card, ["targetTeam"] = team, ["targetSquad"] = new JsonArray(squad), ["skillDetail"] = new JsonObject { ["ATK"] = atk } });
            return atk;
        }

        static Squad Alive(List<Squad> squads)
        {
            return squads.Find(s => s.hp > 0);
        }

        /// <summary>The squads as the record starts them, at full HP.</summary>
        static JsonArray Squads(List<Squad> squads)
        {
            JsonArray list = new JsonArray();
            foreach (Squad s in squads)
            {
                int hp = 0;
                foreach (JsonNode card in s.cards) hp += (int)card["HP"];
                list.Add(new JsonObject { ["cards"] = s.cards.DeepClone(), ["status"] = new JsonObject { ["ATK"] = s.atk, ["maxATK"] = s.atk, ["HP"] = hp, ["maxHP"] = hp } });
            }
            return list;
        }

        static JsonArray Combos(List<Squad> squads)
        {
            JsonArray list = new JsonArray();
            foreach (Squad s in squads) list.Add(s.combos.DeepClone());
            return list;
        }
    }
}
