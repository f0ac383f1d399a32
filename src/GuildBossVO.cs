/// <summary>
/// A guild boss listed in GuildBossList, known here only by bossId.
/// </summary>
public class GuildBossVO
{
	public int bossId;
}
