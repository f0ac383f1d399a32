using PureMVC.Patterns;

/// <summary>
/// Holds the arena rival picked for the versus screen, whose entry cost the battle button charges.
/// </summary>
public class VersusProxy : Proxy
{
	public new const string NAME = "VersusProxy";

	public ArenaRivalItemVO rival;

	public VersusProxy() : base(NAME)
	{
	}
}
