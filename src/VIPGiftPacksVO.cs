/// <summary>
/// Reply of GameService.vipGiftInfo and GameService.vipDrawMonthlyGift.
/// </summary>
public class VIPGiftPacksVO : BaseVO
{
	public VIPGiftPacksData MonthlyPacks;
	public VIPGiftPacksData WeeklyPacks;
}
