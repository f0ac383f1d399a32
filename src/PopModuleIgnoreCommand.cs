/*
 * Pops the module stack while skipping the module names in the ModulePopVO's ignore list. The
 * body's showNext flag is passed on to ModuleStackProxy.PopModule.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class PopModuleIgnoreCommand : SimpleCommand
{
	public PopModuleIgnoreCommand()
	{
	}

	public override void Execute(INotification notification)
	{
		HDebug.Log("pop with ignore list");
		// The body must be a non-null ModulePopVO.
		ModulePopVO body = notification.Body as ModulePopVO;
		ModuleStackProxy moduleStackProxy = Facade.RetrieveProxy("ModuleStackProxy") as ModuleStackProxy;
		moduleStackProxy.PopModule(body.ignores, body.showNext);
	}
}
