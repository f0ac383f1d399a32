/// <summary>
/// Reply to reading one attachment mail: its text and the rewards it holds.
/// </summary>
public class GetAttachmentVO : BaseVO
{
	public string body;
	public RewardVO[] rewards;
}
