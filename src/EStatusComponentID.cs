/// <summary>
/// Ids of status components; ESC_Max equals ten, the count of ids before it.
/// </summary>
public enum EStatusComponentID
{
	ESC_DeckRank,
	ESC_HP,
	ESC_ATK,
	ESC_BP,
	ESC_AP,
	ESC_Gold,
	ESC_CardNum,
	ESC_CenterTitle,
	ESC_FriendPoints,
	ESC_InventoryStackNum,
	ESC_Max
}
