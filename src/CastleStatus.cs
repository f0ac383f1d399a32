
// Copy from DataInterface (consts.py)
public enum CastleStatus
{
	/// <summary>
	/// Values must match the server list in order, starting at zero.
	/// </summary>
	DEFAULT,
	PREPARE,
	COMBAT,
	RECOVER,
	CLAIMING,
	PROTECTION,
}
