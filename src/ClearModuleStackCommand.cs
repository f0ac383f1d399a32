using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Empties the module stack, hiding the module on top.
/// </summary>
public class ClearModuleStackCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		ModuleStackProxy moduleStackProxy = Facade.RetrieveProxy(ModuleStackProxy.NAME) as ModuleStackProxy;
		moduleStackProxy.ClearModule();
	}
}
