/*
 * Drives a mail panel that lists inbox or sent mail, notifications, attachments or a block list as
 * rows under mRoot, and turns button clicks into action strings sent to actionHandler. Each list
 * update empties the table with ClearTable, instantiates one row per item 80 units apart and then
 * resets the scroll panel. The coroutine updates also wait a frame before building rows. The
 * noticeInbox flag, set by the list filled last, decides whether selections and deletes refer to
 * notices or mails. Rows report checkbox changes back through OnCheckboxToggle, which raises or
 * lowers the footer to match the selection.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrivetorLab.Core;
using PrivetorUtilities;

public class InboxPanelView : MonoBehaviour {


	public const string AC_MAIL_COMPOSE = "ac_mail_compose";
	public const string AC_MAIL_GET_INBOX = "ac_mail_get_inbox";
	public const string AC_MAIL_GET_SENT = "ac_mail_get_sent";
	public const string AC_MAIL_GET_BLACKLIST = "ac_mail_get_blacklist";
	public const string AC_MAIL_READ_MAIL = "ac_mail_read_mail";
	public const string AC_MAIL_READ_ATTACHMENT = "ac_mail_read_attachment";
	public const string AC_MAIL_DELETE = "ac_mail_delete";
	public const string AC_MAIL_BLOCK = "ac_mail_block";
	public const string AC_MAIL_UNBLOCK = "ac_mail_unblock";
	public const string AC_MAIL_UNBLOCK_ONE = "ac_mail_unblock_one";
	public const string AC_GO_HOME = "ac_go_home";
	public const string AC_UPDATE_FOOTER = "ac_update_footer";
	public const string AC_NOTIFICATION_GET_INBOX = "ac_notification_get_inbox";
	public const string AC_NOTIFICATION_READ = "ac_notification_read";
	public const string AC_NOTIFICATION_DELETE = "ac_notification_delete";
	public const string AC_NOTICE_DELETE = "ac_notice_delete";
	public const string AC_ATTACHMENT_GET_INBOX = "ac_attachment_get_inbox";
		
	public IActionHandler actionHandler;
	public InboxMsgItem msgItemPrefab;
	public BlackListItem blackListItemPrefab;
	public GameObject mRoot;
	public UIDraggablePanel dragPanel;
	/// <summary>
	/// Horizontal position captured in Start; FixedUpdate pins the scroll panel to it.
	/// </summary>
	float dragPanelX;
	public InboxFooter footer;
	public UILabel menu_inbox;
	public UILabel menu_notices;
	public UILabel menu_attachment;
	public UICheckbox cb_default;
	public GameObject noMail;
	public GameObject AttachmentViewRoot;
	/// <summary>
	/// Result of Resources.Load, loaded on the first attachment list and kept until OnHomeClick
	/// clears it.
	/// </summary>
	UnityEngine.Object AttachmentViewPrefab;
	private AttachmentsListView AttachmentView;
	/// <summary>
	/// Set true by UpdateNotification and false by the mail and attachment updates; UpdateBlackList
	/// leaves it unchanged. GetSelectedMailIds, OnDeleteClick and OnCheckboxToggle branch on it.
	/// </summary>
	bool noticeInbox;
	public UICheckbox AttachmentButton;
	int mMessageUnread;
	int mInboxUnreadNotices;
	int mInboxUnreadAttachment;
	

	void Start() {

		dragPanelX = dragPanel.transform.localPosition.x;
	}

	
	/// <summary>
	/// Redraws the three menu labels each time the panel becomes active, because the count setters
	/// only store values.
	/// </summary>
	void OnEnable() {
		UpdateUnreadMessage();
		UpdateUnreadNotices();
		UpdateUnreadAttachment();
	}

	/// <summary>
	/// Setting a count does not redraw its label; call the matching Update method or re-enable the
	/// panel.
	/// </summary>
	public int unreadMessage{
		get{return mMessageUnread;}
		set{mMessageUnread = value;}
	}

	public int unreadNotices{
		get{return mInboxUnreadNotices;}
		set{mInboxUnreadNotices = value;}
	}
	
	public int unreadAttachment{
		get{return mInboxUnreadAttachment;}
		set{mInboxUnreadAttachment = value;}
	}
	
	public void UpdateUnreadMessage() {
		
		// The count is appended only when it is positive: 3 unread gives the localized text plus "
		// (3)", while 0 leaves the text plain.
		string inbox = DataStr.getString("inbox.main.messages");
		if (mMessageUnread > 0) 
			inbox = inbox + " (" + mMessageUnread + ")";
		
		Utils.SetLabel(menu_inbox, inbox);
	}
	
	public void UpdateUnreadNotices() {
		
		string notifications = DataStr.getString("inbox.main.notifications");
		if (mInboxUnreadNotices > 0) 
			notifications = notifications + " (" + mInboxUnreadNotices + ")";
		
		Utils.SetLabel(menu_notices, notifications);
	}

	public void UpdateUnreadAttachment() {
		
		string attachments = DataStr.getString("inbox.main.attachments");
		if (mInboxUnreadAttachment > 0) 
			attachments = attachments + " (" + mInboxUnreadAttachment + ")";
		
		Utils.SetLabel(menu_attachment, attachments);
	}

	
	/// <summary>
	/// A null vo leaves the list empty and does not change noMail or the footer.
	/// </summary>
	public IEnumerator UpdateInbox(GetInboxVO vo) {

		ClearTable();
		// In a Unity coroutine any yielded plain value waits one frame, which lets the deferred
		// Destroy of an attachment view in ClearTable finish before the new rows are built.
		yield return 1;
			
		if (vo != null) {
			int i = 0;
			foreach (MailItemVO msg in vo.mails) {
				InboxMsgItem view = (InboxMsgItem)GameObject.Instantiate(msgItemPrefab);
				view.transform.parent = mRoot.transform;
				// Rows stack downward 80 units apart, so the third mail (i = 2) sits at y = -160.
				view.transform.localPosition = new Vector3(0, -80 * i, 0);
				view.transform.localScale = Vector3.one;
				view.SetContent(msg);
				i++;
			}
			if (i<=0) {
				noMail.SetActive(true);
			} else {
				noMail.SetActive(false);
			}
			// An empty list lowers the footer, since there is nothing to select.
			if (vo.mails.Count == 0) {
				footer.GoDown();
			}
		}
		dragPanel.ResetPosition();
		noticeInbox = false;
		
	}

	/// <summary>
	/// Resets x on every physics step, so dragging can only move the list vertically.
	/// </summary>
	void FixedUpdate() {

		Vector3 pos = dragPanel.transform.localPosition;
		dragPanel.transform.localPosition = new Vector3(dragPanelX, pos.y, pos.z);
	}

	/// <summary>
	/// Shows attachments through one AttachmentsListView instance instead of rows. The drag panel
	/// is hidden here and turned back on by the next ClearTable.
	/// </summary>
	public IEnumerator UpdateAttachment(AttachmentsVO vo) {

		ClearTable();
		dragPanel.gameObject.SetActive(false);
		yield return 5;
		if (vo != null && vo.Attachments != null) {
			if (AttachmentViewPrefab == null) {
				AttachmentViewPrefab = Resources.Load("Prefabs/AttachmentListView");
			}
			GameObject obj = (GameObject)GameObject.Instantiate(AttachmentViewPrefab);
			// Keeps the prefab's own z depth while centering x and y under the new parent.
			float initValue = obj.transform.localPosition.z;
			obj.transform.parent = AttachmentViewRoot.transform;
			obj.transform.localPosition = new Vector3(0, 0, initValue);
			obj.transform.localScale = Vector3.one;
			AttachmentsListView view = obj.GetComponent<AttachmentsListView>();
			AttachmentView = view;
			AttachmentView.SetContent(vo);
			// noMail changes only when vo and its array are present; otherwise it keeps its
			// previous state.
			if (vo.Attachments.Length <= 0) {
				noMail.SetActive(true);
			} else {
				noMail.SetActive(false);
			}
		}
		dragPanel.ResetPosition();
		noticeInbox = false;
		
	}
	
	public IEnumerator UpdateAttachment(AttachMentVO vo) {
		
		ClearTable();
		yield return 5;
		int i = 0;
		if (vo != null && vo.mails != null) {
			foreach (MailItemVO mail in vo.mails) {
				InboxMsgItem view = (InboxMsgItem)GameObject.Instantiate(msgItemPrefab);
				view.transform.parent = mRoot.transform;
				view.transform.localPosition = new Vector3(0, -80 * i, 0);
				view.transform.localScale = Vector3.one;
				view.SetAttachment(mail);
				i++;
			}
			if (i<=0) {
				noMail.SetActive(true);
			} else {
				noMail.SetActive(false);
			}
		}
		dragPanel.ResetPosition();
		noticeInbox = false;
		
	}

	/// <summary>
	/// Fills notification rows, refreshes the notifications label and switches the panel to notice
	/// mode, so selections then return notice ids.
	/// </summary>
	public IEnumerator UpdateNotification(GetNotificatonVO vo) {
		
		ClearTable();
		yield return 5;
		int i = 0;
		if (vo != null && vo.notifiactions != null) {
			foreach (NotificationItemVO noti in vo.notifiactions) {
				InboxMsgItem view = (InboxMsgItem)GameObject.Instantiate(msgItemPrefab);
				view.transform.parent = mRoot.transform;
				view.transform.localPosition = new Vector3(0, -80 * i, 0);
				view.transform.localScale = Vector3.one;
				view.SetNotificationItems(noti);
				i++;
			}
			if (i<=0) {
				noMail.SetActive(true);
			} else {
				noMail.SetActive(false);
			}
			if (vo.notifiactions.Count == 0) {
				footer.GoDown();
			}
		}
		UpdateUnreadNotices();
		dragPanel.ResetPosition();
		noticeInbox = true;
		
	}
	
	
	/// <summary>
	/// Runs synchronously, unlike the other list updates, and builds BlackListItem rows.
	/// </summary>
	public void UpdateBlackList(GetBlackListVO vo) {
		ClearTable();
		
		if (vo != null && vo.blackList != null) {
			int i = 0;
			foreach (BlackListItemVO black in vo.blackList) {
				BlackListItem view = (BlackListItem)GameObject.Instantiate(blackListItemPrefab);
				view.transform.parent = mRoot.transform;
				view.transform.localPosition = new Vector3(0, -80 * i, 0);
				view.transform.localScale = Vector3.one;
				view.SetContent(black);
				i++;
			}
			if (i<=0) {
				noMail.SetActive(true);
			} else {
				noMail.SetActive(false);
			}
			if (vo.blackList.Count == 0) {
				footer.GoDown();
			}
		}
		dragPanel.ResetPosition();
		
	}
	
	/// <summary>
	/// Returns notice ids in notice mode and mail ids otherwise. Only InboxMsgItem rows are read,
	/// so a shown block list yields an empty list.
	/// </summary>
	public List<int> GetSelectedMailIds() {
		
		List<int> result = new List<int>();
		
		InboxMsgItem[] items = mRoot.GetComponentsInChildren<InboxMsgItem>();
		foreach (InboxMsgItem item in items) {
			if (item.IsChecked) {
				if (noticeInbox) {
					result.Add(item.notice_data.nid);
				}
				else {
					result.Add(item.data.mailId);
				}
			}
		}
		return result;
	}

	public List<int> GetUnblockList() {
		
		List<int> result = new List<int>();
		
		BlackListItem[] items = mRoot.GetComponentsInChildren<BlackListItem>();
		foreach (BlackListItem item in items) {
			if (item.IsChecked) {
				result.Add(item.data.uid);
			}
		}
		return result;
	}

	/// <summary>
	/// Returns true at the first checked row that is an inbox mail whose type is 1;
	/// OnCheckboxToggle uses this to pick the footer without blocking.
	/// </summary>
	bool checkHavePublicMail() {
		bool result = false;
		InboxMsgItem[] items = mRoot.GetComponentsInChildren<InboxMsgItem>();
		foreach (InboxMsgItem item in items) {
			if (item.IsChecked && item.data.isInbox == true && item.data.type == 1)//inbox 
				return true;
		}
		return result;
	}

	/// <summary>
	/// Takes the sender of inbox mail and the recipient of sent mail, so blocking from either list
	/// targets the other party.
	/// </summary>
	public List<int> GetSelectedSenders() {
		
		List<int> result = new List<int>();
		
		InboxMsgItem[] items = mRoot.GetComponentsInChildren<InboxMsgItem>();
		foreach (InboxMsgItem item in items) {
			if (item.IsChecked) {
				if (item.data.isInbox) {
					result.Add(item.data.senderUid);
				} else {
					result.Add(item.data.sendToUid);
				};
			}
		}
		return result;
	}
	
	/// <summary>
	/// Always destroys child 0 at once. With a deferred Destroy the child count would not drop and
	/// the loop would never end.
	/// </summary>
	void ClearTable() {
		
		while (mRoot.transform.childCount > 0) {
			Transform t = mRoot.transform.GetChild(0);
			DestroyImmediate(t.gameObject);
		}
		// Undoes the hiding done by the AttachmentsVO overload of UpdateAttachment.
		dragPanel.gameObject.SetActive(true);
		if (AttachmentView != null) {
			Destroy(AttachmentView.gameObject);
			AttachmentView = null;
		}
	}
	
	public void OnComposeClick() {
		
		if (actionHandler != null)
			actionHandler.handleAction(AC_MAIL_COMPOSE, null, this);
	}
	
	public void OnInboxClick() {
		
		// The footer switches before the request, so it changes even when no handler is set.
		footer.RaiseInbox();
		if (actionHandler != null)
			actionHandler.handleAction(AC_MAIL_GET_INBOX, null, this);

	}
	
	public void OnSentClick() {
		
		footer.RaiseSent();
		if (actionHandler != null)
			actionHandler.handleAction(AC_MAIL_GET_SENT, null, this);
	}
	
	public void OnBlacklistClick() {
		
		footer.RaiseBlackList();
		if (actionHandler != null)
			actionHandler.handleAction(AC_MAIL_GET_BLACKLIST, null, this);
	}
	
	public void OnDeleteClick() {
		
		if (actionHandler != null) {
			if (noticeInbox) {
				actionHandler.handleAction(AC_NOTICE_DELETE, null, this);
			}
			else {
				actionHandler.handleAction(AC_MAIL_DELETE, null, this);
			}
		}
	}
	
	public void OnBlockClick() {
		
		if (actionHandler != null)
			actionHandler.handleAction(AC_MAIL_BLOCK, null, this);
	}
	
	public void OnUnBlockClick() {
		
		if (actionHandler != null)
			actionHandler.handleAction(AC_MAIL_UNBLOCK, null, this);
	}
	
	public void OnHomeClick() {

		if (actionHandler != null)
			actionHandler.handleAction(AC_GO_HOME, null, this);
		AttachmentViewPrefab = null;
		if (AttachmentView != null) {
			Destroy(AttachmentView.gameObject);
			AttachmentView = null;
		}
	}
	
	/// <summary>
	/// Recounts every checked ItemChecker under mRoot instead of keeping a running count.
	/// Unchecking while others stay checked changes nothing: with three checked and one cleared,
	/// checkedNum is 2 and obj.IsChecked is false, so neither branch runs.
	/// </summary>
	public void OnCheckboxToggle(ItemChecker obj) {
		int checkedNum = 0;
		ItemChecker[] ccs = mRoot.GetComponentsInChildren<ItemChecker>();
		foreach(ItemChecker c in ccs) {
			checkedNum += c.IsChecked?1:0;
		}

		if (checkedNum == 0) {
			footer.GoDown();
		} else {
			// In notice mode the footer rises only on the first check, when the count becomes 1.
			if (checkedNum == 1 && obj.IsChecked && noticeInbox)
				footer.RaiseUp();
			
			// For mail, each new check re-scans the selection, so adding a type 1 inbox mail
			// switches the footer to the variant with blocking disabled.
			if (checkedNum > 0 && obj.IsChecked && noticeInbox == false) {
				bool isPublic = checkHavePublicMail();
				if (isPublic )
					footer.RaiseUpDisableBlock();
				else
					footer.RaiseUp();
			}
		}
	}
	
	public void OnNotificationsClick() {

		footer.RaiseNotice();
		if (actionHandler != null)
			actionHandler.handleAction(AC_NOTIFICATION_GET_INBOX, null, this);
	}
	
	public void OnAttachmentClick(){
		// Marks the attachment tab as selected and lowers the footer, because attachment lists
		// have no row selection here.
		AttachmentButton.isChecked = true;
		footer.GoDown();
		if (actionHandler!= null)
			actionHandler.handleAction(AC_ATTACHMENT_GET_INBOX, null, this);
		
	}
	
	/// <summary>
	/// Forwards the reply to the open attachment list, so it needs AttachmentView to have been set
	/// by the AttachmentsVO overload of UpdateAttachment.
	/// </summary>
	public void OnAllAttachmentsReceivedReply() {
		AttachmentView.OnReceiveAllReply();
	}
}
