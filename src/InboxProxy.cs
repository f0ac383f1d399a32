using System.Collections.Generic;
using Cross;
using PureMVC.Patterns;

/// <summary>
/// The player's mail on the server: inbox, sent mail, notices, blacklist and attachments. Each call
/// posts one MailService action and sends its reply as a "response_..." notification; the unread
/// counts and the blocked uids are kept from the replies.
/// </summary>
public class InboxProxy : Proxy
{
	public new const string NAME = "InboxProxy";

	public int unreadMessage;
	public int unreadNotices;
	public int unreadAttachment;

	private List<int> blockedUids = new List<int>();

	public InboxProxy() : base(NAME)
	{
	}

	/// <summary>
	/// Fields come in name/value pairs after the callback; lists go as comma-separated ids.
	/// </summary>
	private void Post<T>(string method, CompleteCallBack<T> callback, params object[] fields)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService." + method);
		for (int i = 0; i < fields.Length; i += 2)
		{
			object v = fields[i + 1];
			dict.Add((string)fields[i], v is List<int> ? string.Join(",", (List<int>)v) : System.Convert.ToString(v));
		}
		DServerConnection.instance.Post<T>("gateway.php", dict, callback);
	}

	/// <summary>
	/// Fetches the unread counts and tells the inbox button the total.
	/// </summary>
	public void Init()
	{
		Post<GetInboxVO>("init", vo =>
		{
			CountUnread(vo);
			SendNotification("command_update_inbox_unread", unreadMessage + unreadNotices + unreadAttachment);
		});
	}

	private void CountUnread(GetInboxVO vo)
	{
		if (vo.mails == null)
		{
			return;
		}
		unreadMessage = 0;
		foreach (MailItemVO m in vo.mails)
		{
			if (m.isInbox && m.status == 0)
			{
				unreadMessage++;
			}
		}
		unreadNotices = vo.newNotice;
		unreadAttachment = vo.newAttachment;
	}

	public void GetInbox()
	{
		Post<GetInboxVO>("getInbox", vo =>
		{
			CountUnread(vo);
			SendNotification("response_get_inbox", vo);
		});
	}

	public void GetSentMail()
	{
		Post<GetInboxVO>("getSentMail", vo => SendNotification("response_get_sentmail", vo));
	}

	public void GetBlackList()
	{
		Post<GetBlackListVO>("getBlackList", vo =>
		{
			if (vo.blackList != null)
			{
				blockedUids = vo.blackList.ConvertAll(b => b.uid);
			}
			SendNotification("response_get_blacklist", vo);
		});
	}

	public bool ContainBlockUID(int uid)
	{
		return blockedUids.Contains(uid);
	}

	/// <summary>
	/// nid 0 lists the notices; another nid also marks that notice read.
	/// </summary>
	public void GetNotifications(int nid)
	{
		Post<GetNotificatonVO>("getNotifications", vo =>
		{
			if (vo.notifiactions != null)
			{
				unreadNotices = vo.notifiactions.FindAll(n => n.status == 0).Count;
			}
			SendNotification("response_get_notification", vo);
		}, "nid", nid);
	}

	public void GetAttachMent()
	{
		Post<AttachmentsVO>("getAttachments", vo =>
		{
			if (vo.Attachments != null)
			{
				unreadMessage = vo.NewMsgNum;
				unreadNotices = vo.NewNotifNum;
				unreadAttachment = System.Array.FindAll(vo.Attachments, a => a.Status == 0).Length;
			}
			SendNotification("response_get_attachment", vo);
		});
	}

	public void GetAttach(int mailId, int month)
	{
		Post<GetAttachmentVO>("getAttach", vo => SendNotification("response_read_attachment", vo), "mailId", mailId, "month", month);
	}

	/// <summary>
	/// Reading a received mail marks it read on the server.
	/// </summary>
	public void GetMail(int mailId, int month)
	{
		Post<GetMailVO>("getMail", vo => SendNotification("response_get_mail", vo), "mailId", mailId, "month", month);
	}

	/// <summary>
	/// The compose form closes on the reply, so a refused mail (e.g. an unknown name) keeps it open.
	/// </summary>
	public void SendMail(string toName, string subject, string body)
	{
		Post<BaseVO>("sendMail", vo =>
		{
			if (vo.success)
			{
				SendNotification("response_send_mail", vo);
			}
		}, "sendToName", toName, "title", subject, "body", body);
	}

	public void DelMail(List<int> mailIds, bool isInbox)
	{
		Post<BaseVO>("delMail", vo => SendNotification("response_del_mail", vo), "mailIds", mailIds, "isInbox", isInbox);
	}

	public void DelNotice(List<int> nids)
	{
		Post<BaseVO>("delNotice", vo => SendNotification("response_del_notification", vo), "nids", nids);
	}

	public void Block(List<int> uids)
	{
		Post<BaseVO>("block", vo =>
		{
			if (vo.success)
			{
				blockedUids.AddRange(uids);
			}
			SendNotification("response_block_mail", vo);
		}, "uids", uids);
	}

	public void UnBlock(List<int> uids)
	{
		Post<BaseVO>("unBlock", vo =>
		{
			if (vo.success)
			{
				blockedUids.RemoveAll(uids.Contains);
			}
			SendNotification("response_unblock_mail", vo);
		}, "uids", uids);
	}

	/// <summary>
	/// Takes one attachment's rewards; id and month name it as in AttachmentData or MailItemVO.
	/// </summary>
	public void LootAttachment(int id, int month)
	{
		Post<BaseVO>("lootAttachment", vo => SendNotification("response_attachment_received", vo), "id", id, "month", month);
	}

	public void ReceiveAllAttachments()
	{
		Post<BaseVO>("receiveAllAttachments", vo => SendNotification("response_all_attachments_received", vo));
	}

	public void postUserAction(ActionsVO action)
	{
		Post<BaseVO>("postUserAction", vo => SendNotification("response_user_action", vo), "param", action.param);
	}
}
