/// <summary>
/// A reward: cards, or extra items (type, subtype, count).
/// </summary>
public class RewardVO
{
	public DeckItemVO[] card;
	public RewardItemVO[] extra;
}
