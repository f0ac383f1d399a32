/// <summary>
/// The monthly or weekly VIP gift packs and the seconds until the next period.
/// </summary>
public class VIPGiftPacksData
{
	public int LeftTimeInSecs;
	public VIPGiftPackData[] Packs;
}
