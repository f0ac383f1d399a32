/// <summary>
/// One reward packet in the attachment list; Status 0 is new, Title is a string key suffix,
/// LifeTime is in days, bReceived is set once its rewards are taken.
/// </summary>
public class AttachmentData
{
	public int ID;
	public int Month;
	public int Status;
	public QuestRewardNewVO[] Rewards;
	public string Title;
	public int LifeTime;
	public bool bReceived;
}
