public enum SpecialItemType
{
	/// <summary>
	/// Min and Max are 3 and 5, with the one real type between them.
	/// </summary>
	Min = 3,
	SubscriptionBox = 4,
	Max = 5
}
