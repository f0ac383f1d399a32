/*
 * Each request builds a form with an action field, posts it to gateway.php and names a private
 * handler for the reply. A handler gets only the reply, not the request. The three unread counters
 * are changed by different replies. Init and GetInbox recount unread received mails.
 * GetNotifications recounts notices. GetAttachMent recounts attachments and takes the mail and
 * notice counts from the server. blockedUids is replaced by GetBlackList and then patched by the
 * Block and UnBlock replies.
 */
using System.Collections.Generic;
using PureMVC.Patterns;

/// <summary>
/// The player's mail on the server: inbox, sent mail, notices, blacklist and attachments. Each call
/// posts one MailService action and sends its reply as a "response_..." notification; the unread
/// counts and the blocked uids are kept from the replies. Lists of ids go as comma-separated ids.
/// </summary>
public class InboxProxy : Proxy
{
	public new const string NAME = "InboxProxy";

	/// <summary>
	/// These counters hold their last computed values. Only InitComplete sends their total to the
	/// inbox button.
	/// </summary>
	public int unreadMessage;
	public int unreadNotices;
	public int unreadAttachment;

	/// <summary>
	/// Starts empty, so ContainBlockUID is false for every uid until a blacklist reply or a
	/// successful block arrives.
	/// </summary>
	private List<int> blockedUids = new List<int>();
	// The uids of the last block and unblock requests, added to or removed from blockedUids when the server agrees.
	private List<int> blockingUids;
	private List<int> unblockingUids;

	public InboxProxy() : base(NAME)
	{
	}

	/// <summary>
	/// Fetches the unread counts and tells the inbox button the total.
	/// </summary>
	public void Init()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService.init");
		DServerConnection.instance.Post<GetInboxVO>("gateway.php", dict, InitComplete);
	}

	private void InitComplete(GetInboxVO vo)
	{
		CountUnread(vo);
		// The body is an int sum. For example, 2 mails, 1 notice and 3 attachments send 6, which
		// InboxButtonMediator casts back to int.
		SendNotification("command_update_inbox_unread", unreadMessage + unreadNotices + unreadAttachment);
	}

	private void CountUnread(GetInboxVO vo)
	{
		// A reply without a mail list leaves all three counters unchanged, including the notice
		// and attachment counts.
		if (vo.mails == null)
		{
			return;
		}
		// The counter is reset first so repeated replies do not add up. Only received mails with
		// status 0 count. Inbox mails with statuses 0, 1 and 0 plus a sent mail with status 0 give
		// 2.
		unreadMessage = 0;
		foreach (MailItemVO m in vo.mails)
		{
			if (m.isInbox && m.status == 0)
			{
				unreadMessage++;
			}
		}
		// Notices and attachments are not counted here; they are copied from the reply's totals.
		unreadNotices = vo.newNotice;
		unreadAttachment = vo.newAttachment;
	}

	public void GetInbox()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService.getInbox");
		DServerConnection.instance.Post<GetInboxVO>("gateway.php", dict, GetInboxComplete);
	}

	private void GetInboxComplete(GetInboxVO vo)
	{
		// This updates the counters but sends no badge total; the badge changes only through
		// InitComplete.
		CountUnread(vo);
		SendNotification("response_get_inbox", vo);
	}

	public void GetSentMail()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService.getSentMail");
		DServerConnection.instance.Post<GetInboxVO>("gateway.php", dict, GetSentMailComplete);
	}

	private void GetSentMailComplete(GetInboxVO vo)
	{
		// Sent mail touches no counter or cached state.
		SendNotification("response_get_sentmail", vo);
	}

	public void GetBlackList()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService.getBlackList");
		DServerConnection.instance.Post<GetBlackListVO>("gateway.php", dict, GetBlackListComplete);
	}

	private void GetBlackListComplete(GetBlackListVO vo)
	{
		// A null list keeps the previous blockedUids. A non-null list replaces it with a fresh
		// list, so uids missing from the reply are dropped.
		if (vo.blackList != null)
		{
			blockedUids = new List<int>();
			foreach (BlackListItemVO b in vo.blackList)
			{
				blockedUids.Add(b.uid);
			}
		}
		// The reply is passed on whether or not the list was present.
		SendNotification("response_get_blacklist", vo);
	}

	public bool ContainBlockUID(int uid)
	{
		// Reflects the last blacklist reply plus any later successful Block and UnBlock replies.
		return blockedUids.Contains(uid);
	}

	/// <summary>
	/// nid 0 lists the notices; another nid also marks that notice read.
	/// </summary>
	public void GetNotifications(int nid)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService.getNotifications");
		dict.Add("nid", nid.ToString());
		DServerConnection.instance.Post<GetNotificatonVO>("gateway.php", dict, GetNotificationsComplete);
	}

	private void GetNotificationsComplete(GetNotificatonVO vo)
	{
		// The notice count is recomputed only when the reply carries a list, counting entries with
		// status 0.
		if (vo.notifiactions != null)
		{
			unreadNotices = 0;
			foreach (NotificationItemVO n in vo.notifiactions)
			{
				if (n.status == 0)
				{
					unreadNotices++;
				}
			}
		}
		SendNotification("response_get_notification", vo);
	}

	public void GetAttachMent()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService.getAttachments");
		DServerConnection.instance.Post<AttachmentsVO>("gateway.php", dict, GetAttachMentComplete);
	}

	private void GetAttachMentComplete(AttachmentsVO vo)
	{
		if (vo.Attachments != null)
		{
			// With a list present, all three counters are overwritten. Messages and notices come
			// from the server's numbers, and attachments are counted by status 0. Statuses 0, 1
			// and 0 give 2.
			unreadMessage = vo.NewMsgNum;
			unreadNotices = vo.NewNotifNum;
			unreadAttachment = 0;
			foreach (AttachmentData a in vo.Attachments)
			{
				if (a.Status == 0)
				{
					unreadAttachment++;
				}
			}
		}
		SendNotification("response_get_attachment", vo);
	}

	public void GetAttach(int mailId, int month)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService.getAttach");
		// Both mailId and month are sent with every mail request that names a mail.
		dict.Add("mailId", mailId.ToString());
		dict.Add("month", month.ToString());
		DServerConnection.instance.Post<GetAttachmentVO>("gateway.php", dict, GetAttachComplete);
	}

	private void GetAttachComplete(GetAttachmentVO vo)
	{
		SendNotification("response_read_attachment", vo);
	}

	/// <summary>
	/// Reading a received mail marks it read on the server.
	/// </summary>
	public void GetMail(int mailId, int month)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService.getMail");
		dict.Add("mailId", mailId.ToString());
		dict.Add("month", month.ToString());
		DServerConnection.instance.Post<GetMailVO>("gateway.php", dict, GetMailComplete);
	}

	private void GetMailComplete(GetMailVO vo)
	{
		SendNotification("response_get_mail", vo);
	}

	/// <summary>
	/// The compose form closes on the reply, so a refused mail (e.g. an unknown name) keeps it open.
	/// </summary>
	public void SendMail(string toName, string subject, string body)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService.sendMail");
		dict.Add("sendToName", toName);
		dict.Add("title", subject);
		dict.Add("body", body);
		DServerConnection.instance.Post<BaseVO>("gateway.php", dict, SendMailComplete);
	}

	private void SendMailComplete(BaseVO vo)
	{
		// Only a successful send is passed on; a refused mail sends no notification at all.
		if (vo.success)
		{
			SendNotification("response_send_mail", vo);
		}
	}

	public void DelMail(List<int> mailIds, bool isInbox)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService.delMail");
		// The ids are joined in list order, for example [3, 7, 9] becomes "3,7,9".
		dict.Add("mailIds", string.Join(",", mailIds));
		// bool.ToString sends "True" or "False", capitalised.
		dict.Add("isInbox", isInbox.ToString());
		DServerConnection.instance.Post<BaseVO>("gateway.php", dict, DelMailComplete);
	}

	private void DelMailComplete(BaseVO vo)
	{
		SendNotification("response_del_mail", vo);
	}

	public void DelNotice(List<int> nids)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService.delNotice");
		dict.Add("nids", string.Join(",", nids));
		DServerConnection.instance.Post<BaseVO>("gateway.php", dict, DelNoticeComplete);
	}

	private void DelNoticeComplete(BaseVO vo)
	{
		SendNotification("response_del_notification", vo);
	}

	public void Block(List<int> uids)
	{
		// The list is stored before posting so BlockComplete can add it. Each call replaces the
		// stored list, so a reply applies whichever list was stored last.
		blockingUids = uids;
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService.block");
		dict.Add("uids", string.Join(",", uids));
		DServerConnection.instance.Post<BaseVO>("gateway.php", dict, BlockComplete);
	}

	private void BlockComplete(BaseVO vo)
	{
		if (vo.success)
		{
			// AddRange does not skip uids already listed, so a uid blocked twice appears twice.
			// ContainBlockUID is unaffected by the duplicate.
			blockedUids.AddRange(blockingUids);
		}
		SendNotification("response_block_mail", vo);
	}

	public void UnBlock(List<int> uids)
	{
		// Stored for UnBlockComplete in the same way as blockingUids.
		unblockingUids = uids;
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService.unBlock");
		dict.Add("uids", string.Join(",", uids));
		DServerConnection.instance.Post<BaseVO>("gateway.php", dict, UnBlockComplete);
	}

	private void UnBlockComplete(BaseVO vo)
	{
		if (vo.success)
		{
			// RemoveAll drops every copy of each listed uid. For example, [4, 4, 9] unblocking [4]
			// leaves [9].
			blockedUids.RemoveAll(unblockingUids.Contains);
		}
		SendNotification("response_unblock_mail", vo);
	}

	/// <summary>
	/// Takes one attachment's rewards; id and month name it as in AttachmentData or MailItemVO.
	/// </summary>
	public void LootAttachment(int id, int month)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService.lootAttachment");
		dict.Add("id", id.ToString());
		// The id and month pair picks the attachment, as in GetAttach.
		dict.Add("month", month.ToString());
		DServerConnection.instance.Post<BaseVO>("gateway.php", dict, LootAttachmentComplete);
	}

	private void LootAttachmentComplete(BaseVO vo)
	{
		SendNotification("response_attachment_received", vo);
	}

	public void ReceiveAllAttachments()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService.receiveAllAttachments");
		// No counters change on this reply; a later GetAttachMent or Init refreshes them.
		DServerConnection.instance.Post<BaseVO>("gateway.php", dict, ReceiveAllAttachmentsComplete);
	}

	private void ReceiveAllAttachmentsComplete(BaseVO vo)
	{
		SendNotification("response_all_attachments_received", vo);
	}

	public void postUserAction(ActionsVO action)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MailService.postUserAction");
		// The action's param string is sent exactly as given.
		dict.Add("param", action.param);
		DServerConnection.instance.Post<BaseVO>("gateway.php", dict, postUserActionComplete);
	}

	private void postUserActionComplete(BaseVO vo)
	{
		// Like most handlers here, this one forwards the reply without checking vo.success.
		SendNotification("response_user_action", vo);
	}
}
