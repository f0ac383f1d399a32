/// <summary>
/// Daily quest replies: DailyQuestVO lists missions with refresh and total counters,
/// DailyQuestClaimRefreshVO returns a single mission, and each mission carries its goals and
/// rewards.
/// </summary>
public class DailyQuestVO : BaseVO
{
	public int refreshCount = 0;
	public int totalCount = 0;
	public DailyQuestMissionVO[] m_mission;
}

public class DailyQuestMissionVO
{
	public int index = 0;
	public int missionID = 0;
	public int missionRarity = 0;
	/// <summary>
	/// 任务状态：0进行中1完成
	/// </summary>
	public int missionState = 0;
	/// <summary>
	/// 领取状态 0没领1领了
	/// </summary>
	public int claimState = 0;
	/// <summary>
	/// 任务goals
	/// </summary>
	public DailyQuestGoalVO[] goals;
	public QuestRewardNewVO[] rewards; 
}

public class DailyQuestClaimRefreshVO : BaseVO
{
	public DailyQuestMissionVO m_mission;
}

public class DailyQuestGoalVO
{
	public int goalID = 0;
	public object[] args;
	/// <summary>
	/// 进度汉字
	/// </summary>
	public string desc;
}
