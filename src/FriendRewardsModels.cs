/// <summary>
/// Friend-invite reward replies. The main reply holds the player's and inviter's codes, user
/// counts, collectable milestones and invite rewards. Its strings default to empty and both display
/// flags to true. The two result replies each return a single int.
/// </summary>
public class FriendRewardsVO : BaseVO
{
	public int inputState = 0;
	public int levelLimit = 0;
	public int totalUserCount = 0;
	public int availableUserCount = 0;
	public FriendRewardsCollectItemVO[] collectItems;
	public QuestRewardNewVO[] invitedRewards;
	public string myFriendCode = string.Empty;
	public string inviterFriendCode = string.Empty;
	public bool bShowInvite = true;
	public bool bResetDragPanel =true;
	public string shareUrl = string.Empty;
}

public class FriendRewardsCollectItemVO
{
	public int collectId = 0;
	public int count = 0;
	public int state = 0;
	public QuestRewardNewVO[] reward;
}

public class FriendRewardsCollectResultVO : BaseVO
{
	public int collectId = 0;
}

public class FriendRewardsConfirmResultVO : BaseVO
{
	public int i = 0;
}
