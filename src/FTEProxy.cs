using PureMVC.Patterns;

/// <summary>
/// The first-time tutorial's state: the player's "fte" value is a bit mask of the completed
/// stages (bit n set = stage n complete); curStageID is the stage running, if any.
/// </summary>
public class FTEProxy : Proxy
{
	public new const string NAME = "FTEProxy";

	public const int PHASE_TAP_ANYWHERE = 1;

	public static class FTEStage
	{
		public const int StoryStage = 0;
	}

	public static int fteMask;
	public static string curStageID;
	public static string playerName;
	public static int currFteFlag;

	public FTEProxy()
		: base(NAME)
	{
	}

	public static bool IsStageComplete(int stage)
	{
		return (fteMask & (1 << stage)) != 0;
	}

	public static bool IsInFTEStage()
	{
		return !string.IsNullOrEmpty(curStageID);
	}

	public void UpdateActive(int fte)
	{
		fteMask = fte;
	}
}
