/*
 * Calls the base Execute and then logs that it ran; this class adds no other effect.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class PreLoadCommand : SimpleCommand
{
	public PreLoadCommand()
	{
	}

	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		HDebug.Log("PreLoadCommand be executing !!\n");
	}
}
