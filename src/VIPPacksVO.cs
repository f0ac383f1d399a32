/// <summary>
/// Reply of GameService.getVIPPacks: the VIP packs on sale.
/// </summary>
public class VIPPacksVO : BaseVO
{
	public ItemVO[] items;
}
