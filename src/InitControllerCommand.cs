/*
 * Runs as a PureMVC command that maps each notification name to the command type answering it,
 * through the facade's RegisterCommand. It must run before any of these names is sent, since a
 * name sent before its command is registered reaches no command. Registering a name again replaces
 * its type, but no name repeats here.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Registers the commands under the notification names that their senders use.
/// </summary>
public class InitControllerCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		// PureMVC makes a new instance of the registered type for every send of the name, so these
		// commands keep no state between sends.
		Facade.RegisterCommand("signIn", typeof(SignInCommand));
		Facade.RegisterCommand("signin_result", typeof(SigninErrorCommand));
		Facade.RegisterCommand("signInOk", typeof(SignInOkCommand));
		Facade.RegisterCommand("pre_load", typeof(PreLoadCommand));
		Facade.RegisterCommand("game_will_restart", typeof(RestartCommand));
		Facade.RegisterCommand("game_track", typeof(GameTrackCommand));
		Facade.RegisterCommand("userInfoUpdate", typeof(UserInfoUpdateCommand));
		Facade.RegisterCommand("sideBarClick", typeof(SideBarClickCommand));
		Facade.RegisterCommand("open_moduld_with_parameter", typeof(OpenModuldWithParameterCommand));
		Facade.RegisterCommand("moduleSwitched", typeof(ModuleSwitchedCommad));
		Facade.RegisterCommand("pushModuleStack", typeof(PushModuleStackCommand));
		Facade.RegisterCommand("popModuleStack", typeof(PopModuleStackCommand));
		Facade.RegisterCommand("popModuleStackIgnore", typeof(PopModuleIgnoreCommand));
		Facade.RegisterCommand("clearModuleStack", typeof(ClearModuleStackCommand));
		Facade.RegisterCommand("upgradeBack", typeof(UpgradeBackCommand));
		Facade.RegisterCommand("menu_option_go_home", typeof(GoHomeCommand));

		// The feature areas' commands.
		Facade.RegisterCommand("menu_option_sort_cards", typeof(SortCardsCommand));
	}
}
