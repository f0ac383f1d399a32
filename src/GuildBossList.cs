/// <summary>
/// The guild's bosses that can be unleashed.
/// </summary>
public class GuildBossList : BaseVO
{
	public GuildBossVO[] bosses;
}
