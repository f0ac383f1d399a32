/// <summary>
/// A reward or goods entry: its type (RewardType), subtype (the item or card id) and count.
/// fixData resolves fix_icon, the path of the entry's icon texture.
/// </summary>
public class RewardBaseVO
{
	public int type;
	public int subtype;
	public int count;
	public string fix_icon;

	public virtual void fixData()
	{
		fix_icon = "Icon/reward_" + type + "_" + subtype;
	}

	/// <summary>
	/// The card definition of a card reward; null for any other reward.
	/// </summary>
	public GDS_CardVO GetCard()
	{
		return type == (int)RewardType.CARD ? GDSProxy.Instance.gds_GetCard(subtype.ToString()) : null;
	}
}
