/// <summary>
/// Event center data: a reply holding the current event id and a list of events. Each event has
/// time bounds, images, rewards and requirement limits. The reply also has a mask flag that starts
/// false.
/// </summary>
public class EventItemInfo
{
	public int id;
	public string start;
	public string end;
	public int downCount;
	public long endTime = 0;
	public string name;
	public string content;
	public string img1;
	public string img2;
	public string img3;
	public RewardVO[] rewards;
	public string direct;
	public string posID;
	public bool isAlways;
	public ArenaReqVO[] limit;
}

public class EventCenterVO : BaseVO
{
	public int curId;
	public EventItemInfo[] EventItems;
	private bool bIngoreMask = false;
	public bool IngoreMask
	{
		get { return this.bIngoreMask; }
		set { this.bIngoreMask = value ; }
	}
}
