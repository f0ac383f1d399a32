using System;

/// <summary>
/// The player info screen's mediator: a press of the hall bar's player-info button shows the screen
/// on the module stack. The button's event is static, so the press handler of an earlier game is
/// dropped when a new mediator takes it.
/// </summary>
public class PlayerInfoMediator : ModuleMediator
{
	public new const string NAME = "PlayerInfoMediator";

	private static EventHandler<EventArgs> pressed;

	public PlayerInfoMediator(PlayerInfoView view)
		: base(NAME, view)
	{
	}

	public override string GetModuleName()
	{
		return "module_player_info";
	}

	public override void OnRegister()
	{
		PlayerInfoButtonResponsor.PlayerInfoHandler -= pressed;
		pressed = (sender, e) => Push();
		PlayerInfoButtonResponsor.PlayerInfoHandler += pressed;
	}
}
