/// <summary>
/// One VIP gift pack: the VIP level it is for, its rewards and whether it was claimed.
/// </summary>
public class VIPGiftPackData
{
	public int LV;
	public bool bClaimed;
	public QuestRewardNewVO[] Items;
}
