/*
 * Builds the daily mission requests and posts each one to gateway.php, naming its service call in
 * the action field and, for claim and refresh, the mission's index. Each reply comes back through
 * the callback given to DServerConnection. Claim and refresh replies are broadcast as
 * notifications instead of being handled here.
 */
using System.Collections.Generic;
using PureMVC.Patterns;

/// <summary>
/// Daily missions: the info reply goes to MainContainer.ShowDailyQuest; claim and refresh replies
/// carry the changed mission.
/// </summary>
public class DailyQuestProxy : Proxy
{
	public new const string NAME = "DailyQuestProxy";

	public DailyQuestProxy() : base(NAME)
	{
	}

	public void GetDailyQuestInfo()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "DailyQuestService.getDailyQuestInfo");
		DServerConnection.instance.Post<DailyQuestVO>("gateway.php", dict, OnDailyQuestInfo);
	}

	private void OnDailyQuestInfo(DailyQuestVO vo)
	{
		MainContainer._instance.ShowDailyQuest(vo);
	}

	public void ClaimDailyQuest(int index)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "DailyQuestService.claimDailyQuest");
		// The index goes out as a decimal string because every form field is a string.
		dict.Add("index", index.ToString());
		DServerConnection.instance.Post<DailyQuestClaimRefreshVO>("gateway.php", dict, OnClaimDailyQuest);
	}

	private void OnClaimDailyQuest(DailyQuestClaimRefreshVO vo)
	{
		SendNotification("notification_daily_quest_claim_reply", vo);
	}

	public void RefreshDailyQuest(int index)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "DailyQuestService.refreshDailyQuest");
		dict.Add("index", index.ToString());
		// Refresh uses the same reply type as claim, so only the notification name its handler
		// sends tells the two replies apart.
		DServerConnection.instance.Post<DailyQuestClaimRefreshVO>("gateway.php", dict, OnRefreshDailyQuest);
	}

	private void OnRefreshDailyQuest(DailyQuestClaimRefreshVO vo)
	{
		SendNotification("notification_daily_quest_refresh_reply", vo);
	}
}
