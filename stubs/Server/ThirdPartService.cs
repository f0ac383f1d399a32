// Game server stand-in: the Google quest token and completion.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace Server
{
    public static class ThirdPartService
    {
        /// <summary>The salt that the client's GoogleQuestProxy adds to the signed text.</summary>
        const string Salt = "QUEST_SALT_PLACEHOLDER";

        public static void Register(GameServer s)
        {
            s.On("ThirdPartService.getQuestToken", Token);
            s.On("ThirdPartService.completeQuest", Complete);
        }

        static JsonObject Token(Request r)
        {
            string token = Guid.NewGuid().ToString("N");
            AchieveService.Quests(r, "google")["token"] = token;
            return new JsonObject { ["token"] = token, ["playerInfo"] = r.Player.DeepClone() };
        }

        /// <summary>
        /// Gives a quest's reward once, when clientEncrypt is the MD5 of uid, quest id, the token last
        /// given and the salt; the token serves one completion.
        /// </summary>
        static JsonObject Complete(Request r)
        {
            JsonNode google = AchieveService.Quests(r, "google");
            string questId = r["questId"];
            JsonNode quest = google["quests"][questId ?? string.Empty];
            string token = (string)google["token"];
            string text = (string)r.Player["uid"] + questId + token + Salt;
            string sign = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
            if (token == null || sign != r["clientEncrypt"]) return GameServer.Fail(3, "bad clientEncrypt");
            google["token"] = null;
            if (quest == null || (bool)quest["done"]) return GameServer.Fail(2, "no reward");
            quest["done"] = true;
            AchieveService.Give(r, quest["reward"]);
            return new JsonObject { ["status"] = 1, ["questId"] = questId, ["playerInfo"] = r.Player.DeepClone() };
        }
    }
}
