using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// Shows "showConfirmation" (a ConfirmationVO) over the current screen; a confirmation that comes
/// while the dialog is up takes its place, and a screen pushed while it is up drops it. A tap on a
/// button closes the dialog and calls the callback with true for OK (or retry) and false for Cancel.
/// </summary>
public class ConfirmDialogMediator : GameModuleMediator
{
	public new const string NAME = "ConfirmDialogMediator";

	/// <summary>
	/// Dialog types passed as the button flag: DIALOG_RETRY has one button that retries.
	/// </summary>
	public enum DialogType
	{
		DIALOG_RETRY = 4
	}

	private ConfirmationVO current;

	public ConfirmDialogMediator(ConfirmDialogView view)
		: base(NAME, view)
	{
		view.actionHandler = this;
	}

	public ConfirmDialogView dialogView
	{
		get { return ViewComponent as ConfirmDialogView; }
	}

	public override string GetModuleName()
	{
		return "module_confirm_dialog";
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = base.ListNotificationInterests();
		list.Add("showConfirmation");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);
		if (notification.Name == "showConfirmation")
		{
			bool showing = current != null;
			current = notification.Body as ConfirmationVO;
			dialogView.SetContent(current);
			if (!showing)
			{
				Push(true, true);
			}
		}
	}

	public override void OnModuleSwitchedOut()
	{
		current = null;
	}

	public override void handleAction(string action, object data, object sender)
	{
		ConfirmationVO vo = current;
		Pop(true);
		if (vo != null && vo.confirmCallBack != null)
		{
			vo.confirmCallBack(action == ConfirmDialogView.AC_OK);
		}
	}
}
