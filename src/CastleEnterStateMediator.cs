using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// The castle entry screen: it opens for the castle whose details come with "module_castle_enter_state"
/// and keeps that castle's id.
/// </summary>
public class CastleEnterStateMediator : GameModuleMediator
{
	public const string NAME = "CastleEnterStateMediator";

	private int castleId;

	public CastleEnterStateMediator(CastleEnterStateView view) : base(NAME, view)
	{
	}

	public override string GetModuleName()
	{
		return "module_castle_enter_state";
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> notifications = base.ListNotificationInterests();
		notifications.Add("module_castle_enter_state");
		return notifications;
	}

	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);
		if (notification.Name == "module_castle_enter_state")
		{
			castleId = (notification.Body as CastleInfoVO).castleId;
			if (!isActive)
			{
				Push(false, true);
			}
		}
	}

	public int GetCastleId()
	{
		return castleId;
	}
}
