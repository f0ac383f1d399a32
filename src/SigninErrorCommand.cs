/*
 * Handles a sign-in failure response. A successful body leads to sign-up or to game tracking,
 * depending on its track data. A failed body's code picks between showing the error and asking for
 * relogin.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SigninErrorCommand : SimpleCommand
{
	public SigninErrorCommand()
	{
	}

	public override void Execute(INotification notification)
	{
		HDebug.Log("to deal with the signin failure response....\n");
		BaseVO body = notification.Body as BaseVO;
		if (body.success)
		{
			// A missing track, or an upgrade value of zero or less, goes to pre_sign_up. A
			// positive upgrade sends the whole body to game_track.
			if (body.track == null || body.track.upgrade <= 0)
			{
				SendNotification("pre_sign_up");
			}
			else
			{
				SendNotification("game_track", body);
			}
		}
		else
		{
			int code = body.code;
			// Only these four codes show result_error. Any other code, for example 500, sends
			// module_kabamid_relogin.
			if (code == 2001 || code == 2002 || code == 3001 || code == 3002)
				SendNotification("result_error", body);
			else
				SendNotification("module_kabamid_relogin");
		}
	}
}
