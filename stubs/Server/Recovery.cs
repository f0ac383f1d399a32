// Game server stand-in: the player's AP and BP recovery on the server's clock.
using System;
using System.Text.Json.Nodes;

namespace Server
{
    public static class Recovery
    {
        /// <summary>
        /// Recovers AP and BP to now: one point each recoverAPSpeed / recoverBPSpeed seconds, up to maxAP / maxBP.
        /// recoverAP / recoverBP hold the seconds to the next point, 0 at the max; the data file's values count
        /// from the first action answered. The state's "recovery" keeps when each next point comes; at the max
        /// that is a whole interval from now, so a point spent starts a full wait. A reply's player data, if
        /// given, gets the values too.
        /// </summary>
        public static void Apply(JsonObject state, JsonObject playerInfo)
        {
            JsonObject player = state["player"].AsObject();
            if (state["recovery"] == null) state["recovery"] = new JsonObject();
            JsonObject due = state["recovery"].AsObject();
            long now = GameServer.Now();
            foreach (string stat in new[] { "AP", "BP" })
            {
                int cur = (int)player["cur" + stat], max = (int)player["max" + stat], speed = (int)player["recover" + stat + "Speed"];
                long next = due[stat] == null ? now + (int)player["recover" + stat] : (long)due[stat];
                if (cur < max && next <= now)
                {
                    long points = (now - next) / speed + 1;
                    cur = (int)Math.Min(max, cur + points);
                    next += points * speed;
                }
                if (cur >= max) next = now + speed;
                due[stat] = next;
                player["cur" + stat] = cur;
                player["recover" + stat] = cur >= max ? 0 : (int)(next - now);
                if (playerInfo == null) continue;
                playerInfo["cur" + stat] = cur;
                playerInfo["recover" + stat] = player["recover" + stat].DeepClone();
            }
        }
    }
}
