/// <summary>
/// The versus screen's match-up: the own side and the one opponent that is set (a boss, a robot
/// boss, a guild member, a castle encounter, NPC or garrison, or else an arena rival).
/// </summary>
public class VersusVO : BaseVO
{
	public VersusSideVO self;
	public BossItemVO boss;
	public VersusSideVO rival;
	public VersusSideVO robotBoss;
	public VersusSideVO rivalGuild;
	public VersusSideVO rivalCastle;
	public VersusSideVO rivalCastleNpc;
	public VersusSideVO rivalCastleGarrisons;
	public string rivalName;
	public int costLimit;
}
