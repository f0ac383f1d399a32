
/// <summary>
/// Declared without public, so it is internal to this assembly.
/// </summary>
enum GuildBossStatus
{
	CAN_HUNT,	// hunt button is enabled
	IN_HUNT,	// boss is in hungting status, hunt button is disabled
	IN_ROLL		// boss roll status, can not hunt
}
