/*
 * Pushes a module onto the ModuleStackProxy stack. It reads the module name and two flags from a
 * three-element string array, and the first flag picks plain push or push-with-bottom.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class PushModuleStackCommand : SimpleCommand
{
	public PushModuleStackCommand()
	{
	}

	public override void Execute(INotification notification)
	{
		// The body must be a string array of at least three elements. Elements 1 and 2 must be
		// "true" or "false" in any letter case, or bool.Parse throws.
		string[] body = notification.Body as string[];
		string moduleName = body[0];
		bool useBottom = bool.Parse(body[1]);
		bool needBottom = bool.Parse(body[2]);
		HDebug.Log("bbbbbbbbbbbbbbbbb module name:" + moduleName);
		ModuleStackProxy moduleStackProxy = Facade.RetrieveProxy("ModuleStackProxy") as ModuleStackProxy;
		// needBottom matters only when useBottom is true. For example,
		// ["module_shop","false","true"] calls PushModule("module_shop").
		if (!useBottom)
		{
			moduleStackProxy.PushModule(moduleName);
		}
		else
		{
			moduleStackProxy.PushModuleWithBottom(moduleName, needBottom);
		}
	}
}
