/// <summary>
/// One blocked player and when it was blocked.
/// </summary>
public class BlackListItemVO
{
	public int uid;
	public string name;
	public long timestamp;
	public int leader;
}
