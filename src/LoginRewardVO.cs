/// <summary>
/// An extra item of a login reward day, resolved by fixData to its icon.
/// </summary>
public class LoginRewardVO : RewardBaseVO
{
	public void setValue(int type, int subtype, int count)
	{
		this.type = type;
		this.subtype = subtype;
		this.count = count;
	}
}
