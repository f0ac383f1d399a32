/*
 * Connects the mail reading view to PureMVC notifications and InboxProxy. Opening inbox mail
 * pushes the module, shows the header and block state, and requests the body, which arrives later
 * as response_get_mail. Sent mail shows its stored body at once. Replies after a delete, block,
 * unblock or user action pop the module if it is active. View buttons come back through
 * handleAction, which turns them into proxy requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PrivetorLab.Core;

public class ReadMailMediator : GameModuleMediator {

	public new const string NAME = "ReadMailMediator";
	public MailItemVO mHeader;
	public GetMailVO mBody;
	public NotificationItemVO mNotice;

	public ReadMailMediator(ReadMailView view) : base(NAME, view) {}
	
	public override string GetModuleName() { return "module_read_mail"; }
	public override void OnRegister() {
		base.OnRegister();
		// Routes the view's button actions to handleAction below.
		innerView.actionHandler = this;
	}

	public override IList<string> ListNotificationInterests() {
		IList<string> list = base.ListNotificationInterests();
		list.Add("module_read_mail");
		list.Add("response_get_mail");
		list.Add("response_del_mail");
		list.Add("moduld_read_notification");
		list.Add("response_del_notification");
		list.Add("response_user_action");
		list.Add("response_block_mail");
		list.Add("response_unblock_mail");
		return list;
	}
	
	public override void OnModuleSwitchedIn() {
	}
	
	public override void OnModuleSwitchedOut() {
	}

	/// <summary>
	/// Checks the other party against the block list: the sender for inbox mail, the recipient for
	/// sent mail.
	/// </summary>
	public void SetBlockState(MailItemVO head) {

		if (head.isInbox) {
			innerView.SetBlockState(this.innerProxy.ContainBlockUID(head.senderUid));
		} else {
			innerView.SetBlockState(this.innerProxy.ContainBlockUID(head.sendToUid));
		}
	}
	
	public override void HandleNotification(INotification notification) {

		base.HandleNotification(notification);
		switch (notification.Name) {
			case "module_read_mail":
				mHeader = notification.Body as MailItemVO;
				Push(false, true);
				innerView.SetHeader(mHeader);
				SetBlockState(mHeader);
				// Only inbox mail fetches its body from the proxy; sent mail already carries it.
				if (mHeader.isInbox == true) {
					innerProxy.GetMail(mHeader.mailId, mHeader.month);
				} else {
					innerView.SetBody(mHeader.body);
				}
				break;
			
			case "moduld_read_notification":
				mNotice = notification.Body as NotificationItemVO;
				Push(false, true);
				innerView.SetNotificationBody(mNotice);
				break;
			
			case "response_get_mail":
				mBody = notification.Body as GetMailVO;
				innerView.SetBody(mBody.body);
				break;
			
			case "response_del_mail":
				if (isActive)
					Pop(true);
				break;
			
			case "response_del_notification":
				if (isActive)
					Pop(true);
				break;

			case "response_user_action":
				if (isActive)
					Pop(true);
				break;
			
			// Refreshes the block list before closing, so later block checks see the new entry.
			case "response_block_mail":
				innerProxy.GetBlackList();
				if (isActive)
					Pop(true);
				break;
			
			case "response_unblock_mail":
				if (isActive)
					Pop(true);
				break;
		}
	}
	
	private InboxProxy innerProxy {
		get {
			return Facade.RetrieveProxy("InboxProxy") as InboxProxy;
		}
	}
	
	
	private ReadMailView innerView {
		get { return ViewComponent as ReadMailView; }
	}

	#region IActionHandler implementation

	public override void handleAction (string action, object data, object sender)
	{
		switch (action) {
		case "ac_close":
			Pop(true);
			break;
		case "ac_mail_delete":
			// Each delete request sends a list holding just this mail's id, plus whether it came
			// from the inbox.
			MailItemVO m1 = data as MailItemVO;
			List<int> l1 = new List<int>();
			l1.Add(m1.mailId);
			innerProxy.DelMail(l1, m1.isInbox);
			
			break;
		case "ac_notice_delete":
			List<int> l2 = new List<int>();
			// The data must be a boxed int notice id; the unboxing cast throws on anything else.
			l2.Add((int)data);
			innerProxy.DelNotice(l2);
			
			break;
			
		case "ac_mail_reply":
			SendNotification("module_compose_mail", data);
			break;

		case "ac_mail_block":
			MailItemVO m4 = data as MailItemVO;
			List<int> l4 = new List<int>();
			// Same target rule as SetBlockState, so block and unblock act on the other party of
			// the mail.
			l4.Add(m4.isInbox ? m4.senderUid : m4.sendToUid);
			this.innerProxy.Block(l4);
			break;

		case "ac_mail_unblock":
			MailItemVO m5 = data as MailItemVO;
			List<int> l5 = new List<int>();
			l5.Add(m5.isInbox ? m5.senderUid : m5.sendToUid);
			this.innerProxy.UnBlock(l5);
			break;
		// The three user action buttons post their ActionsVO through the same proxy call.
		case "ac_user_action_0":
			ActionsVO v = data as ActionsVO;
			this.innerProxy.postUserAction(v);
			break;
		case "ac_user_action_1":
			ActionsVO v1 = data as ActionsVO;
			this.innerProxy.postUserAction(v1);
			break;
		case "ac_user_action_2":
			ActionsVO v2 = data as ActionsVO;
			this.innerProxy.postUserAction(v2);
			break;
		}
	}
	#endregion
}
