/// <summary>
/// One reward of a quest, pack or event: a card, or else an extra item, with its count.
/// </summary>
public class QuestRewardNewVO
{
	public DeckItemVO card;
	public RewardItemVO extra;
	public int count;
}
