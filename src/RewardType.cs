/// <summary>
/// The type of a reward (RewardBaseVO.type); MATERIALS is an item, its subtype the item id;
/// CARD is a card, its subtype the card id.
/// </summary>
public enum RewardType
{
	MATERIALS = 1,
	CARD = 2
}
