/// <summary>
/// One side of a match-up: its leading card, its combos per squad, and who or which battle it is.
/// </summary>
public class VersusSideVO
{
	public DeckItemVO hero;
	public ComboItemVO[][] selfCombos;
	public string uid;
	public int battleId;
	public int finder;
}
