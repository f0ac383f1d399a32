/// <summary>
/// One day of the login reward run; the reward is a card or an extra item, qny its count.
/// </summary>
public class DailyBonusVO
{
	public int day;
	public int maxDay;
	public int qny;
	public RewardVO reward;
}
