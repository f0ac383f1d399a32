using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Joins the inbox button on the hall bar to the game: a tap opens the inbox, and the unread total
/// sets the button's badge.
/// </summary>
public class InboxButtonMediator : Mediator
{
	public new const string NAME = "InboxButtonMediator";

	public InboxButtonMediator(InboxButtonResponsor button) : base(NAME, button)
	{
	}

	public override void OnRegister()
	{
		InboxButtonResponsor.InboxClickHandler += OnInboxClick;
	}

	public override void OnRemove()
	{
		InboxButtonResponsor.InboxClickHandler -= OnInboxClick;
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string> { "command_update_inbox_unread" };
	}

	public override void HandleNotification(INotification notification)
	{
		(ViewComponent as InboxButtonResponsor).TipsView.updateNumber((int)notification.Body);
	}

	private void OnInboxClick(object sender, EventArgs e)
	{
		SendNotification("module_inbox");
	}
}
