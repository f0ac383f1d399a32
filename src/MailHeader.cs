/*
 * Fills a mail header's labels, icon and fading from either a mail record or a notification
 * record. SetContent and SetNotificationItems each store their own record and clear the other one.
 * OnEnable replays whichever record is stored, and also the mail inside data2 when it is set, so a
 * header that is disabled and shown again gets redrawn. The owner sets the flags isAttachment,
 * isAttachmentListItem, InboxEffect and isNoticeInList before filling; they choose fixed texts,
 * bold labels and graying.
 */
using UnityEngine;
using PrivetorUtilities;

public class MailHeader : MonoBehaviour {

	public MailItemVO data;
	public AttachMentItemVO data2;
	public NotificationItemVO noti_data;
	public UILabel lb_sender;
	public UILabel lb_sender_bold;
	public UILabel lb_to;
	public UILabel lb_subject;
	public UILabel lb_subject_bold;
	public UILabel lb_timestamp;
	public Card leaderCard;
	public GameObject privetorLogo;
	public GameObject guildLogo;
	
	public GameObject go_sender;
	public GameObject go_sendTo;
	
	public bool isAttachment;
	public bool isAttachmentListItem;
	public bool InboxEffect;
	public bool isNoticeInList;
	
	void OnEnable() {

		if (data != null) {
			SetContent(data);
		}
		if (data2 != null) {
			SetContent(data2.mail);
		}
		if (noti_data != null) {
			SetNotificationItems(noti_data);
		}
	}
	
	public void SetNotificationItems(NotificationItemVO vo) {
		
	 	noti_data = vo;
		data = null;
		
		privetorLogo.gameObject.SetActive(true);
		leaderCard.gameObject.SetActive(false);
			
		// A positive leader id shows that card in place of the logo.
		if (vo.leader > 0) {
			leaderCard.setSmallCardId(vo.leader, true);
			privetorLogo.gameObject.SetActive(false);
			leaderCard.gameObject.SetActive(true);
		}

		Utils.SetLabel(lb_to, string.Empty);
		Utils.SetLabel(lb_sender, DataStr.getString(vo.sender));


		// Rewrites the actors in place, turning prefixed keys into localized strings before they
		// are formatted into the subject. For example, "@_abc" becomes the lookup of "abc".
		// Because vo.actors itself is changed, a later replay from OnEnable sees strings that are
		// already converted. An actor that is only the prefix, with nothing after it, fails the
		// length test and stays as it is.
		if (vo.actors!=null && vo.actors.Length>0){
			for (int i = 0; i < vo.actors.Length; i++) {
				string info = string.Empty;
				if (vo.actors[i].Length > 10 && vo.actors[i].Substring(0, 10).Equals("guildBoss_")){
					string tempStr = vo.actors[i];
					tempStr = tempStr.Replace("guildBoss_", "boss.name.");
					vo.actors[i] =  DataStr.getString(tempStr);
				}
				if (vo.actors[i].Length > 16 && vo.actors[i].Substring(0, 16).Equals("guiltMemberType_")){
					// The text after the 16-character prefix is passed to
					// GuildEventItem.GetTitleByType, and the title it returns is then localized.
					info = vo.actors[i].Substring(16);
					string tempStr = GuildEventItem.GetTitleByType(info);
					vo.actors[i] =  DataStr.getString(tempStr);
				}
				if (vo.actors[i].Length > 11 && vo.actors[i].Substring(0, 11).Equals("bossResult_")){
					string tempStr = vo.actors[i];
					tempStr = tempStr.Replace("bossResult_", "guild.boss.result_");
					vo.actors[i] =  DataStr.getString(tempStr);
				}
				if (vo.actors[i].Length > 2 && vo.actors[i].Substring(0, 2).Equals("@_")){
					string tempStr = vo.actors[i];
					tempStr = tempStr.Replace("@_", string.Empty);
					vo.actors[i] =  DataStr.getString(tempStr);
				}
			}
		}
		
		Utils.SetLabel(lb_subject, DataStr.getString(vo.subject, vo.actors));
		Utils.SetLabel(lb_timestamp, Utils.UnixTimeToString(vo.timestamp));
		go_sender.SetActive(true);
		go_sendTo.SetActive(false);
		
		// Status 0 shows full alpha; any other status fades the labels.
		if (vo.status == 0) {
			MarkAsGray(false);
		} else {
			MarkAsGray(true);
		}
		
		if (isNoticeInList) {
			Utils.SetLabel(lb_sender_bold, string.Empty);
			Utils.SetLabel(lb_subject_bold, string.Empty);
		}
	}

	public void SetContent(MailItemVO vo) {

		data = vo;
		noti_data = null;
		
		bool isPrivetorLogo = false;
		// A sender uid of 0 together with no leader selects the logo. Only those headers let their
		// labels parse encoding.
		if (vo.senderUid == 0 && vo.leader == 0) {
			isPrivetorLogo = true;
		}

		Utils.SetLabel(lb_to, vo.sendToName);
		if (isAttachment) {
			string senderName = DataStr.getString("mail.string.senderAdmin");
			string subject = DataStr.getString("mail.full.subject");
			Utils.SetLabel(lb_sender, senderName);
			Utils.SetLabel(lb_subject, subject);
		} else {
			Utils.SetLabel(lb_sender, vo.senderName);
			Utils.SetLabel(lb_subject, vo.title);
		}
		if (isAttachmentListItem) {
			lb_sender_bold.gameObject.SetActive(false);
		} else {
			lb_sender_bold.gameObject.SetActive(true);
		}
		Utils.SetLabel(lb_timestamp, Utils.UnixTimeToString(vo.sendTimestamp));
		
		leaderCard.gameObject.SetActive(!isPrivetorLogo);
		privetorLogo.gameObject.SetActive(isPrivetorLogo);
		
		lb_sender.supportEncoding = isPrivetorLogo;
		lb_subject.supportEncoding = isPrivetorLogo;
		
		if (vo.leader > 0) {
			leaderCard.setSmallCardId(vo.leader, true);
		}

		go_sender.SetActive(vo.isInbox);
		go_sendTo.SetActive(!vo.isInbox);

		// Without InboxEffect the bold labels and fading are left as they are.
		if (!InboxEffect)
			return;
		
		// Unread inbox mail (status 0) fills the bold duplicate labels. Read inbox mail clears
		// them and fades. Sent mail always fades.
		if (vo.isInbox)
		{
			if (vo.status == 0) {
				Utils.SetLabel(lb_sender_bold, vo.senderName);
				Utils.SetLabel(lb_subject_bold, vo.title);
				MarkAsGray(false);
			} else {
				
				Utils.SetLabel(lb_sender_bold, string.Empty);
				Utils.SetLabel(lb_subject_bold, string.Empty);
				MarkAsGray(true);
			}
		} else {
			MarkAsGray(true);
		}
    }
	
	/// <summary>
	/// Covers every child label, bold ones included: 0.5 alpha when flagged, 1 otherwise.
	/// </summary>
	void MarkAsGray(bool flag = true) {

		UILabel[] ls = GetComponentsInChildren<UILabel>();
		float a = flag ? 0.5f : 1.0f;
		foreach (UILabel l in ls) {
			l.alpha = a;
		}
	}
}
