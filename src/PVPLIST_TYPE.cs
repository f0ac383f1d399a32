/// <summary>
/// Selects whether a PVP list shows rooms or players; rooms is zero.
/// </summary>
public enum PVPLIST_TYPE
{
	LIST_ROOM,
	LIST_PLAYER
}
