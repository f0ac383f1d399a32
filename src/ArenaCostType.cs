/// <summary>
/// Lists how an arena entry can be paid for; numbering starts at one.
/// </summary>
public enum ArenaCostType
{
	TICKET = 1,
	GOLD,
	GEMS,
	NONE
}
