using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Leaves every screen for the home screen: the module stack is cleared, then home is opened as
/// the side bar's home opens it.
/// </summary>
public class GoHomeCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		SendNotification("clearModuleStack");
		SendNotification("sideBarClick", "module_home");
	}
}
