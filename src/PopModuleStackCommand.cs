/*
 * Pops the top module off the stack kept by ModuleStackProxy.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class PopModuleStackCommand : SimpleCommand
{
	public PopModuleStackCommand()
	{
	}

	public override void Execute(INotification notification)
	{
		// A null body counts as true. Any other body must be a boxed bool, or the cast throws
		// InvalidCastException.
		bool body = (notification.Body == null) ? true : (bool)notification.Body;
		ModuleStackProxy moduleStackProxy = Facade.RetrieveProxy("ModuleStackProxy") as ModuleStackProxy;
		moduleStackProxy.PopModule(body);
	}
}
