// Game server stand-in: the guild boss raid: view, unleash, battle, result and dice roll.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Server
{
    public static class GuildService
    {
        public static void Register(GameServer s)
        {
            s.On("GuildService.getGuildBoss", r => new JsonObject { ["bosses"] = Raid(r)["bosses"].DeepClone() });
            s.On("GuildService.unleashBoss", Unleash);
            s.On("GuildService.viewBoss", r => View(r, Find(r)));
            s.On("GuildService.battle", Battle);
            s.On("GuildService.viewResult", r => Find(r) == null ? NoRaid() : Result(r, Find(r)));
            s.On("GuildService.roll", Roll);
        }

        static JsonObject Raid(Request r)
        {
            return r.State["guildBoss"].AsObject();
        }

        static JsonObject Find(Request r)
        {
            return BattleService.Find(Raid(r)["raids"], "battleId", r["battleId"]);
        }

        static JsonObject NoRaid()
        {
            return GameServer.Fail(10201, "no such raid");
        }

        /// <summary>Starts a raid on one of the guild's bosses at its full HP, unless a raid is still going.</summary>
        static JsonObject Unleash(Request r)
        {
            JsonObject boss = BattleService.Find(Raid(r)["bosses"], "bossId", r["bossId"]);
            if (boss == null) return GameServer.Fail(10202, "no such boss");
            foreach (JsonNode raid in Raid(r)["raids"].AsArray())
            {
                if ((int)raid["HP"] > 0) return GameServer.Fail(10203, "a raid is going");
            }
            int battleId = (int)Raid(r)["nextBattleId"];
            Raid(r)["nextBattleId"] = battleId + 1;
            JsonObject started = new JsonObject { ["battleId"] = battleId, ["bossId"] = boss["bossId"].DeepClone(), ["HP"] = boss["HP"].DeepClone(), ["endTime"] = 0, ["fights"] = new JsonObject(), ["rolls"] = new JsonObject() };
            Raid(r)["raids"].AsArray().Add(started);
            return View(r, started);
        }

        /// <summary>The raid's boss and the fights offered against it, or its result once the boss is dead.</summary>
        static JsonObject View(Request r, JsonObject raid)
        {
            if (raid == null) return NoRaid();
            if ((int)raid["HP"] == 0) return new JsonObject { ["result"] = Result(r, raid) };
            return new JsonObject { ["battle"] = new JsonObject { ["boss"] = Boss(r, raid) }, ["childs"] = Raid(r)["childs"].DeepClone() };
        }

        static JsonObject Boss(Request r, JsonObject raid)
        {
            JsonObject boss = BattleService.Find(Raid(r)["bosses"], "bossId", raid["bossId"].ToString()).DeepClone().AsObject();
            boss["battleId"] = raid["battleId"].DeepClone();
            boss["maxHP"] = boss["HP"].DeepClone();
            boss["HP"] = raid["HP"].DeepClone();
            return boss;
        }

        /// <summary>
        /// One fight of the player's deck against the raid's boss, for the BP the chosen fight asks:
        /// the damage done counts to the player's performance and the raid ends when the boss dies.
        /// </summary>
        static JsonObject Battle(Request r)
        {
            JsonObject raid = Find(r);
            if (raid == null) return NoRaid();
            if ((int)raid["HP"] == 0) return new JsonObject { ["result"] = Result(r, raid) };
            JsonObject child = BattleService.Find(Raid(r)["childs"], "childId", r["childId"]);
            if (child == null) return GameServer.Fail(10204, "no such fight");
            if (!BattleService.TakeBP(r, (int)child["costLimit"])) return GameServer.Fail(10102, "not enough BP");
            int left;
            JsonObject battle = BattleService.BossFight(r, Boss(r, raid), out left);
            string name = (string)r.Player["name"];
            JsonObject fights = raid["fights"].AsObject();
            if (!fights.ContainsKey(name)) fights[name] = new JsonArray();
            fights[name].AsArray().Add((int)raid["HP"] - left);
            raid["HP"] = left;
            if (left == 0) raid["endTime"] = GameServer.Now();
            return new JsonObject { ["battle"] = battle, ["playerInfo"] = r.Player.DeepClone() };
        }

        /// <summary>The player's one roll of a die (1 to 100) for the reward, while the roll time after the raid lasts.</summary>
        static JsonObject Roll(Request r)
        {
            JsonObject raid = Find(r);
            if (raid == null) return NoRaid();
            JsonObject result = Result(r, raid);
            if (result["my"] == null || (int)result["my"]["rank"] == -1 || (long)result["leftRollTime"] <= 0) return GameServer.Fail(10205, "no roll");
            if ((int)result["rollNum"] != 0) return GameServer.Fail(10206, "rolled already");
            int seed = (int)r.State["seed"] + 1;
            r.State["seed"] = seed;
            raid["rolls"][(string)r.Player["name"]] = new Random(seed).Next(1, 101);
            return Result(r, raid);
        }

        /// <summary>
        /// The guild's members ranked by the damage they did; ranks fill the reward groups in order,
        /// and members with no fight (rank -1, no roll) stand in the last group.
        /// </summary>
        static JsonObject Result(Request r, JsonObject raid)
        {
            List<JsonObject> members = new List<JsonObject>();
            foreach (JsonNode m in Raid(r)["members"].AsArray())
            {
                string name = (string)m["name"];
                JsonArray fights = raid["fights"].AsObject().ContainsKey(name) ? raid["fights"][name].DeepClone().AsArray() : new JsonArray();
                int performance = 0;
                foreach (JsonNode f in fights) performance += (int)f;
                JsonNode roll = raid["rolls"][name];
                members.Add(new JsonObject { ["name"] = name, ["VIPLV"] = m["VIPLV"].DeepClone(), ["performance"] = performance, ["fights"] = fights, ["rollNum"] = performance == 0 ? -1 : roll == null ? 0 : (int)roll });
            }
            members.Sort((a, b) => (int)b["performance"] - (int)a["performance"]);
            JsonArray config = Raid(r)["groups"].AsArray();
            JsonArray groups = new JsonArray();
            JsonObject my = null;
            int end = 0;
            for (int g = 0, i = 0; g < config.Count; g++)
            {
                end += (int)config[g]["size"];
                JsonArray list = new JsonArray();
                for (; i < members.Count && ((i < end && (int)members[i]["performance"] > 0) || g == config.Count - 1); i++)
                {
                    JsonObject m = members[i];
                    m["rank"] = (int)m["performance"] > 0 ? i + 1 : -1;
                    m["group"] = g;
                    m["rewards"] = config[g]["rewards"].DeepClone();
                    list.Add(m);
                    if ((string)m["name"] == (string)r.Player["name"]) my = m;
                }
                groups.Add(new JsonObject { ["groupId"] = g, ["members"] = list });
            }
            long endTime = (long)raid["endTime"];
            return new JsonObject
            {
                ["battleId"] = raid["battleId"].DeepClone(), ["crest"] = Raid(r)["guild"].DeepClone(),
                ["imgID"] = BattleService.Find(Raid(r)["bosses"], "bossId", raid["bossId"].ToString())["imgID"].DeepClone(),
                ["bossResult"] = (int)raid["HP"] == 0 ? "win" : "fighting", ["groups"] = groups, ["my"] = my == null ? null : my.DeepClone(),
                ["group"] = my == null ? -1 : (int)my["group"], ["rollNum"] = my == null ? -1 : (int)my["rollNum"],
                ["leftRollTime"] = endTime == 0 ? 0 : Math.Max(0, endTime + (long)Raid(r)["rollTime"] - GameServer.Now()), ["leftDieTime"] = 0
            };
        }
    }
}
