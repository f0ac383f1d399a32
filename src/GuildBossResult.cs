/// <summary>
/// A finished guild raid: the guild's members by reward group, the player's own line, and the
/// reward roll. isRoll is set by the client on the reply to a roll.
/// </summary>
public class GuildBossResult : BaseVO
{
	public int battleId;
	public GuildData crest;
	public int imgID;
	public string bossResult;
	public GuildBossResultGroup[] groups;
	public GuildBossResultMember my;
	public int group;
	public int rollNum;
	public int leftRollTime;
	public int leftDieTime;
	public bool isRoll;
}
