/// <summary>
/// Quest progress states; a finished quest is either claimed or still unclaimed.
/// </summary>
public enum QuestCompletionFlag
{
	UnFinished					= 0,
	Claimed						= 1,
	UnClaimed					= 2
}
