using UnityEngine;

/// <summary>
/// The pop-up beside the login reward strip with today's bonus and tomorrow's; tomorrow's is
/// hidden on the last day.
/// </summary>
public class LoginRewardDetail : MonoBehaviour
{
	public LoginRewardItem todayItem;
	public LoginRewardItem tomorrowItem;

	public void SetContent(DailyBonusVO today, DailyBonusVO tomorrow)
	{
		Show(true);
		todayItem.SetContent(today, today.day);
		tomorrowItem.gameObject.SetActive(tomorrow != null);
		if (tomorrow != null)
		{
			tomorrowItem.SetContent(tomorrow, today.day);
		}
	}

	public void Show(bool show)
	{
		gameObject.SetActive(show);
	}
}
