// Game server stand-in: mail, notices, the blacklist and attachments.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Server
{
    public static class MailService
    {
        public static void Register(GameServer s)
        {
            s.On("MailService.init", Inbox);
            s.On("MailService.getInbox", Inbox);
            s.On("MailService.getSentMail", r => new JsonObject { ["mails"] = List(r, "sent").DeepClone() });
            s.On("MailService.getBlackList", r => new JsonObject { ["blackList"] = List(r, "blackList").DeepClone() });
            s.On("MailService.getNotifications", GetNotifications);
            s.On("MailService.getAttachments", r => new JsonObject { ["Attachments"] = List(r, "attachments").DeepClone(), ["NewMsgNum"] = Unread(r, "inbox", "status"), ["NewNotifNum"] = Unread(r, "notices", "status") });
            s.On("MailService.getAttach", GetAttach);
            s.On("MailService.getMail", GetMail);
            s.On("MailService.sendMail", SendMail);
            s.On("MailService.delMail", r => Remove(r, r["isInbox"] == "True" ? "inbox" : "sent", "mailId", r["mailIds"]));
            s.On("MailService.delNotice", r => Remove(r, "notices", "nid", r["nids"]));
            s.On("MailService.block", Block);
            s.On("MailService.unBlock", r => Remove(r, "blackList", "uid", r["uids"]));
            s.On("MailService.lootAttachment", r => Loot(r, Find(List(r, "attachments"), "ID", r.Int("id"))));
            s.On("MailService.receiveAllAttachments", r => Loot(r, List(r, "attachments").Where(a => !(bool)a["bReceived"]).ToArray()));
            s.On("MailService.postUserAction", UserAction);
        }

        /// <summary>Applies the notice action that the param names: its notice is read, takes the action's "done" subject and offers no actions.</summary>
        static JsonObject UserAction(Request r)
        {
            foreach (JsonNode notice in List(r, "notices"))
            {
                JsonNode action = notice["actions"].AsArray().FirstOrDefault(a => (string)a["param"] == r["param"]);
                if (action == null) continue;
                notice["status"] = 1;
                notice["subject"] = action["done"].DeepClone();
                notice["actions"] = new JsonArray();
                return null;
            }
            return GameServer.Fail(2, "no such action");
        }

        static JsonArray List(Request r, string name)
        {
            return r.State["mail"][name].AsArray();
        }

        static int Unread(Request r, string list, string status)
        {
            return List(r, list).Count(m => (int)m[status] == 0);
        }

        static JsonNode Find(JsonArray list, string key, int id)
        {
            return list.FirstOrDefault(m => (int)m[key] == id);
        }

        static HashSet<int> Ids(string csv)
        {
            return new HashSet<int>((csv ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse));
        }

        static JsonObject Inbox(Request r)
        {
            return new JsonObject { ["mails"] = List(r, "inbox").DeepClone(), ["newNotice"] = Unread(r, "notices", "status"), ["newAttachment"] = Unread(r, "attachments", "Status") };
        }

        /// <summary>nid 0 lists the notices; another marks that notice read first.</summary>
        static JsonObject GetNotifications(Request r)
        {
            JsonNode notice = Find(List(r, "notices"), "nid", r.Int("nid"));
            if (notice != null) notice["status"] = 1;
            return new JsonObject { ["notifiactions"] = List(r, "notices").DeepClone() };
        }

        static JsonObject GetMail(Request r)
        {
            JsonNode mail = Find(List(r, "inbox"), "mailId", r.Int("mailId"));
            if (mail == null) return GameServer.Fail(2, "no such mail");
            mail["status"] = 1;
            return new JsonObject { ["body"] = (string)mail["body"] };
        }

        static JsonObject GetAttach(Request r)
        {
            JsonNode a = Find(List(r, "attachments"), "ID", r.Int("mailId"));
            if (a == null) return GameServer.Fail(2, "no such attachment");
            JsonArray rewards = new JsonArray();
            foreach (JsonNode reward in a["Rewards"].AsArray())
            {
                string kind = reward["card"] != null ? "card" : "extra";
                rewards.Add(new JsonObject { [kind] = new JsonArray(reward[kind].DeepClone()) });
            }
            return new JsonObject { ["body"] = (string)a["Title"], ["rewards"] = rewards };
        }

        /// <summary>The player, or another player the mail data knows, by name or uid.</summary>
        static JsonObject User(Request r, string name, int uid)
        {
            JsonObject p = r.Player;
            if ((string)p["name"] == name || int.Parse((string)p["uid"]) == uid)
            {
                return new JsonObject { ["uid"] = int.Parse((string)p["uid"]), ["name"] = (string)p["name"], ["leader"] = Leader(r) };
            }
            JsonNode other = List(r, "players").FirstOrDefault(u => (string)u["name"] == name || (int)u["uid"] == uid);
            return other == null ? null : other.DeepClone().AsObject();
        }

        /// <summary>The card id of the first card in the player's deck.</summary>
        static int Leader(Request r)
        {
            int gid = (int)r.State["deck"][0];
            return (int)r.State["cards"].AsArray().First(c => (int)c["gid"] == gid)["id"];
        }

        /// <summary>The mail goes into the sent box and, for the player as recipient, into the inbox too.</summary>
        static JsonObject SendMail(Request r)
        {
            JsonObject to = User(r, r["sendToName"], -1);
            if (to == null) return GameServer.Fail(2, "no such player");
            JsonObject me = User(r, null, int.Parse((string)r.Player["uid"]));
            JsonObject mail = new JsonObject
            {
                ["mailId"] = Next(r), ["month"] = int.Parse(DateTime.UtcNow.ToString("yyyyMM")), ["isInbox"] = false, ["status"] = 1, ["type"] = 0,
                ["senderUid"] = (int)me["uid"], ["sendToUid"] = (int)to["uid"], ["senderName"] = (string)me["name"], ["sendToName"] = (string)to["name"],
                ["title"] = r["title"], ["body"] = r["body"], ["leader"] = (int)me["leader"], ["sendTimestamp"] = GameServer.Now()
            };
            List(r, "sent").Add(mail);
            if ((int)to["uid"] == (int)me["uid"])
            {
                JsonNode copy = mail.DeepClone();
                copy["mailId"] = Next(r);
                copy["isInbox"] = true;
                copy["status"] = 0;
                List(r, "inbox").Add(copy);
            }
            return null;
        }

        static int Next(Request r)
        {
            int id = (int)r.State["mail"]["nextId"];
            r.State["mail"]["nextId"] = id + 1;
            return id;
        }

        static JsonObject Remove(Request r, string list, string key, string ids)
        {
            HashSet<int> set = Ids(ids);
            JsonArray items = List(r, list);
            foreach (JsonNode item in items.Where(m => set.Contains((int)m[key])).ToList()) items.Remove(item);
            return null;
        }

        static JsonObject Block(Request r)
        {
            foreach (int uid in Ids(r["uids"]))
            {
                JsonObject user = User(r, null, uid);
                if (user == null || Find(List(r, "blackList"), "uid", uid) != null) continue;
                user["timestamp"] = GameServer.Now();
                List(r, "blackList").Add(user);
            }
            return null;
        }

        /// <summary>Gives each attachment's rewards to the player once: gems or gold, or a new card.</summary>
        static JsonObject Loot(Request r, params JsonNode[] attachments)
        {
            if (attachments.Length == 1 && (attachments[0] == null || (bool)attachments[0]["bReceived"])) return GameServer.Fail(2, "nothing to receive");
            foreach (JsonNode a in attachments)
            {
                foreach (JsonNode reward in a["Rewards"].AsArray()) AchieveService.Give(r, reward);
                a["bReceived"] = true;
                a["Status"] = 1;
            }
            return new JsonObject { ["playerInfo"] = r.Player.DeepClone() };
        }
    }
}
