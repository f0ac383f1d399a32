/// <summary>
/// The server's answer to a quest completion; status 1 means the reward was given.
/// </summary>
public class GoogleQuestRewardResultVO : BaseVO
{
	public int status;
	public string questId;
}
