/// <summary>
/// Reply of CardService.getCardsEnhance: the player's cards and the gids of the cards in the deck.
/// </summary>
public class GetEnhanceCardsVO : BaseVO
{
	public DeckItemVO[] cards;
	public int[] deck;
}
