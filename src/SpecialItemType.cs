public enum SpecialItemType
{
	/// <summary>
	/// Min and Max are 3 and 5, with the one real type between them.
	/// NormalItem is the reward type of a plain item (RewardType.MATERIALS).
	/// </summary>
	NormalItem = 1,
	Min = 3,
	FirstSpecialItemIndex = Min,
	SubscriptionBox = 4,
	Max = 5,
	FirstGiftUnit = Max
}
