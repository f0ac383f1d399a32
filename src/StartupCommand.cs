/*
 * Runs the controller, view and model init commands as one startup step. PureMVC MacroCommand
 * executes sub-commands in the order they are added.
 */
using PureMVC.Patterns;

public class StartupCommand : MacroCommand
{
	public StartupCommand()
	{
	}

	protected override void InitializeMacroCommand()
	{
		base.InitializeMacroCommand();
		base.AddSubCommand(typeof(InitControllerCommand));
		base.AddSubCommand(typeof(InitViewCommand));
		base.AddSubCommand(typeof(InitModelCommand));
	}
}
