/// <summary>
/// A banner that features one card.
/// </summary>
public class GachaAdCardVO
{
	public DeckItemVO card;
}
