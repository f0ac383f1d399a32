/// <summary>
/// One reward group of a guild raid result, with its id and members' lines.
/// </summary>
public class GuildBossResultGroup
{
	public int groupId;
	public GuildBossResultMember[] members;
}
