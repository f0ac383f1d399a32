public enum CastleType
{
	/// <summary>
	/// None is -1 so Gate is 0 and Castle is 1.
	/// </summary>
	None = -1,		// similar to garrison
	Gate,
	Castle
}
