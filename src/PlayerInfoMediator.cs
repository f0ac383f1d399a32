using System;

/// <summary>
/// The player info screen's mediator: a press of the hall bar's player-info button shows the screen
/// on the module stack.
/// </summary>
public class PlayerInfoMediator : ModuleMediator
{
	public new const string NAME = "PlayerInfoMediator";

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
		PlayerInfoButtonResponsor.PlayerInfoHandler += OnPlayerInfoClick;
	}

	public override void OnRemove()
	{
		PlayerInfoButtonResponsor.PlayerInfoHandler -= OnPlayerInfoClick;
	}

	private void OnPlayerInfoClick(object sender, EventArgs e)
	{
		Push();
	}
}
