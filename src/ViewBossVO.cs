/// <summary>
/// A guild raid: the boss (battle.boss) and the fights offered against it, or its result once the
/// raid is over. openDialog is set by the client.
/// </summary>
public class ViewBossVO : BaseVO
{
	public BattleInfoVO battle;
	public ChildBossVO[] childs;
	public GuildBossResult result;
	public bool openDialog;
}
