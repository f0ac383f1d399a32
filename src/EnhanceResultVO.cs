/// <summary>
/// Reply of CardService.enhanceCard: the leader before and after, and the experience that the
/// player's VIP level added.
/// </summary>
public class EnhanceResultVO : BaseVO
{
	public DeckItemVO oldCard;
	public DeckItemVO newCard;
	public int EXPByVIP;
}
