/// <summary>
/// One member's line in a guild raid result. rollNum is 0 before the roll and negative when the
/// member may not roll.
/// </summary>
public class GuildBossResultMember
{
	public string name;
	public int VIPLV;
	public int group;
	public int rank;
	public int performance;
	public int[] fights;
	public int rollNum;
	public RewardItemVO[] rewards;
	public float factor = 1f;

	/// <summary>
	/// The record of the member's n-th fight (from 1); 0 when there was no such fight.
	/// </summary>
	public int GetFightRecord(int n)
	{
		return fights != null && n >= 1 && n <= fights.Length ? fights[n - 1] : 0;
	}
}
