/// <summary>
/// A BaseVO type holding one RewardInterVO, in newLoginReward.
/// </summary>
public class NewLoginRewardVO : BaseVO
{
	public RewardInterVO newLoginReward;
}
