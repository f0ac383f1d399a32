using PrivetorLab.Core;

/// <summary>
/// A module mediator that also takes its view's actions and reaches the application proxy.
/// </summary>
public class GameModuleMediator : ModuleMediator, IActionHandler
{
	public GameModuleMediator(string mediatorName, object viewComponent)
		: base(mediatorName, viewComponent)
	{
	}

	public ApplicationProxy appProxy
	{
		get { return Facade.RetrieveProxy(ApplicationProxy.NAME) as ApplicationProxy; }
	}

	public virtual void handleAction(string action, object data, object sender)
	{
	}
}
