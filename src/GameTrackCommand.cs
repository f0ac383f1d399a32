using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// A sign-in that asks for a new version: a forced upgrade only opens the store; an optional one
/// may be declined once, and sign-in then goes on.
/// </summary>
public class GameTrackCommand : SimpleCommand
{
	public static bool optionalUpgraded = false;

	public override void Execute(INotification notification)
	{
		BaseVO vo = notification.Body as BaseVO;
		bool force = vo.track.upgrade == TrackVO.UP_FORCE;
		if (!force && optionalUpgraded)
		{
			SendNotification("pre_sign_up");
			return;
		}
		string text = DataStr.getString(force ? "game.upgrade.force" : "game.upgrade.optional", vo.track.releaseLogs);
		SendNotification("showConfirmation", new ConfirmationVO(text, string.Empty, force ? ConfirmationVO.BUTTON_OK : ConfirmationVO.BUTTON_OK_CANCEL, delegate(bool yes)
		{
			if (yes)
			{
				Application.OpenURL(ApplicationVO.appUrl);
			}
			else
			{
				optionalUpgraded = true;
				SendNotification("pre_sign_up");
			}
		}));
	}
}
