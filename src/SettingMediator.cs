/*
 * Ties the settings view into the module stack that ModuleMediator runs. It names its module
 * "module_setting", listens for that name on top of the base interests, and answers it with Push
 * only after the base class has handled the notification.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// The settings screen's mediator: "module_setting" shows it on the module stack.
/// </summary>
public class SettingMediator : ModuleMediator
{
	public new const string NAME = "SettingMediator";

	public SettingMediator(SettingView view)
		: base(NAME, view)
	{
	}

	public override string GetModuleName()
	{
		return "module_setting";
	}

	public override IList<string> ListNotificationInterests()
	{
		// Appending to the base list keeps every notification ModuleMediator listens for; a fresh
		// list would keep them from reaching base.HandleNotification.
		IList<string> list = base.ListNotificationInterests();
		list.Add("module_setting");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);
		if (notification.Name == "module_setting")
		{
			Push(false, false);
		}
	}
}
