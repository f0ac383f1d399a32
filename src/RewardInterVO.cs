/// <summary>
/// The login reward run: every day's bonus, today's and tomorrow's, the VIP time left, and
/// todayGot, which the screen is shown for when it is not 0.
/// </summary>
public class RewardInterVO
{
	public int todayGot;
	public DailyBonusVO[] gds;
	public DailyBonusVO today;
	public DailyBonusVO tomorrow;
	public int TimeInSecForVIP;
}
