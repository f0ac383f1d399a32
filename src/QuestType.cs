// Copy from DataInterface (quests.py)
// 任务类型（常规 boss ...)
public enum QuestType
{
	/// <summary>
	/// Explicit values 0 to 2 must match the server's quest types.
	/// </summary>
	normal		= 0,
	boss		= 1,
	cityEvent	= 2
}
