using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Registers the mediators that build their own views. The screens' mediators are registered by
/// ApplicationFacade.RunMainScene once MainContainer has built the screens.
/// </summary>
public class InitViewCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		// The feature areas' mediators.
		Facade.RegisterMediator(new AchievementMediator(null));
	}
}
