using UnityEngine;

/// <summary>
/// The VIP screen's gift tab: the monthly gift and the weekly gift.
/// </summary>
public class VIPSwitchTabItem_Gift : MonoBehaviour
{
	public VIPMonthlyGift MonthlyGiftView;
	public VIPWeeklyGift WeeklyGiftView;

	public void SetContent(VIPGiftPacksVO gifts)
	{
		MonthlyGiftView.SetContent(gifts.MonthlyPacks);
		WeeklyGiftView.SetContent(gifts.WeeklyPacks);
	}
}
