/// <summary>
/// A fight against the guild boss: its round-by-round record, or the raid's result when the raid
/// is already over.
/// </summary>
public class GuildBossBattle : BaseVO
{
	public BattleInfoVO battle;
	public GuildBossResult result;
}
