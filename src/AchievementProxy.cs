/*
 * Loads the player's achievement list and claims the reward for one achievement, each by posting
 * an action field to gateway.php. A list response whose success flag is set is rebroadcast as the
 * module_achievement notification; an unsuccessful one is dropped. Claim responses skip this proxy
 * and go straight to the caller's callback.
 */
using PureMVC.Patterns;
using System.Collections.Generic;

public class AchievementProxy : Proxy
{
	public new const string NAME = "achievement_proxy";

	public AchievementProxy() : base("achievement_proxy")
	{
	}

	private void GetAchievementsComplteHandler(AchievementVO achievements)
	{
		if (achievements.success)
		{
			SendNotification("module_achievement", achievements);
		}
	}

	public void GetAchievements()
	{
		Dictionary<string, string> strs = new Dictionary<string, string>();
		strs.Add("action", "AchieveService.getAchieve");
		// The action field picks the server call, and the handler runs when the response arrives.
		DServerConnection.instance.Post<AchievementVO>("gateway.php", strs, new CompleteCallBack<AchievementVO>(this.GetAchievementsComplteHandler), null);
	}

	public void ClaimAchievements(int id, CompleteCallBack<BaseVO> claimCallback)
	{
		Dictionary<string, string> strs = new Dictionary<string, string>();
		strs.Add("action", "AchieveService.getAchieveReward");
		strs.Add("id", id.ToString());
		// The id goes as its decimal string, so id 7 is sent as "7".
		DServerConnection.instance.Post<BaseVO>("gateway.php", strs, claimCallback, null);
	}
}
