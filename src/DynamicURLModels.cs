/// <summary>
/// Replies that supply server, app and CDN addresses plus push-server settings, with push disabled
/// unless set. TimeVO adds a time and seed to the URL fields.
/// </summary>
public class URLVO : BaseVO {
	public string serverUrl;
	public string appUrl;
	public string cdnUrl;
	public KPushSet kpush; // 重新定义kpush地址
}

public class KPushSet
{
	public string serverUrl;
	public bool debug;
	public bool enable = false;
}

public class TimeVO : URLVO {
	public long time;
	public int seed;
}

public class UP_SEEDVO : BaseVO {
	public long time;
	/// <summary>
	/// This chatInfo hides BaseVO.chatInfo, so a BaseVO reference reads the inherited field
	/// instead.
	/// </summary>
	public ChatInfoVO chatInfo;
}

public class RedeemV0 : BaseVO
{ 
	public bool redemptionSucccess;
}
