public enum ECardPageErrorType
{
	/// <summary>
	/// DEFAULT is zero, the state when no error applies.
	/// </summary>
	DEFAULT,
	/// <summary>
	/// Card exists in deck.
	/// </summary>
	CARD_DUPLICATED,

	/// <summary>
	/// Deck is already full.
	/// </summary>
	CARD_FULL,

	/// <summary>
	/// Card exists in party.
	/// </summary>
	CARD_IN_PARTY,

	/// <summary>
	/// Card fused into a new card (new id), locked for a period of time
	/// </summary>
	CARD_LOCKED
}
