using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// Shows the points popup ("module_points_dispatch_popup" with the PlayerInfo that brought the
/// points) over the screen beneath; a tap pops it.
/// </summary>
public class PointDispatchPopUpMediator : ModuleMediator
{
	public new const string NAME = "PointDispatchPopUpMediator";

	public PointDispatchPopUpMediator(PointDispatchView view) : base(NAME, view)
	{
		view.onClickHandler = delegate { Pop(true); };
	}

	public override string GetModuleName()
	{
		return "module_points_dispatch_popup";
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = base.ListNotificationInterests();
		list.Add("module_points_dispatch_popup");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);
		if (notification.Name == "module_points_dispatch_popup")
		{
			(ViewComponent as PointDispatchView).SetContent(notification.Body as PlayerInfo);
			Push(true, true);
		}
	}
}
