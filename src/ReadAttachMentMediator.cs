/*
 * Connects the attachment reading view to PureMVC notifications and to InboxProxy.
 * module_read_attachment stores the mail and fills the header. response_read_attachment pushes the
 * module and fills the body and rewards. response_del_attachment asks the proxy to loot either an
 * attachment list item or the stored mail. response_attachment_received then marks the remembered
 * list item as received.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using PureMVC.Interfaces;
using PrivetorLab.Core;

public class ReadAttachMentMediator : GameModuleMediator {
	
	public new const string NAME = "ReadAttachMentMediator";
	public GetAttachmentVO amVo; 
	public MailItemVO miVo;
	
	private AttachmentItemView CurrentAttachmentItem;
	
	public ReadAttachMentMediator(ReadAttachMent view) : base(NAME, view) {}
	
	public override string GetModuleName() {
		return "module_read_attachment";
	}
	
	public override void OnRegister() {
		base.OnRegister();
	}
	
	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = base.ListNotificationInterests();
		list.Add("module_read_attachment");
		list.Add("response_read_attachment");
		list.Add("response_del_attachment");
		list.Add("module_close_attachment");
		list.Add("response_attachment_received");
		return list;
	}
	
	public override void OnModuleSwitchedIn() {
		base.OnModuleSwitchedIn();
	}
	
	public override void OnModuleSwitchedOut() {
		
	}
	
	public override void HandleNotification(INotification notification) {

		base.HandleNotification(notification);
		switch (notification.Name) {
			
			// Only fills the header; the module is pushed when the content response arrives.
			case "module_read_attachment":
				miVo = notification.Body as MailItemVO;
				if (miVo != null) {
					innerView.SetHeader(miVo);
				}
				break;
			
			case "response_read_attachment":
				amVo = notification.Body as GetAttachmentVO;
				Push(false, true);
				if (amVo != null) {
					innerView.SetContent(amVo);
				}
				break;
				
			case "response_del_attachment":
				// This is assigned on every delete request, so a request without an
				// AttachmentItemView body, such as the one from the view's delete button, clears
				// the remembered item and falls back to miVo.
				CurrentAttachmentItem =  notification.Body as AttachmentItemView;
				if (CurrentAttachmentItem != null) 
				{
					var data = CurrentAttachmentItem.Data;
					innerProxy.LootAttachment(data.ID, data.Month);
				}
				else if (miVo != null) 
				{
					innerProxy.LootAttachment(miVo.mailId, miVo.month);
				}
				break;
				
			// Marks nothing when the last delete request came from the open mail rather than from
			// a list item.
			case "response_attachment_received":
				if (CurrentAttachmentItem != null)
				{
					CurrentAttachmentItem.SetReceived();
				}
				break;
				
			case "module_close_attachment":
				if (isActive)
					Pop(true);
				break;
		}
	}

	/// <summary>
	/// Looked up through the facade on each access.
	/// </summary>
	private InboxProxy innerProxy {
		get {
			return Facade.RetrieveProxy("InboxProxy") as InboxProxy;
		}
	}
	
	
	#region IActionHandler implementation
	/// <summary>
	/// Does nothing; the view sends notifications instead of actions.
	/// </summary>
	public override void handleAction (string action, object data, object sender)
	{
	}
	
	#endregion
	
	private ReadAttachMent innerView {
		get { return ViewComponent as ReadAttachMent; }
	}
}
