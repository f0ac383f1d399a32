/*
 * Plain data classes for server replies. BaseVO carries the fields every reply shares: action,
 * success flag, code, message, player and chat info, tracking and extras. Command-specific replies
 * derive from it. The smaller classes are nested payloads, such as update tracking and a starter
 * offer with its reward.
 */
using System;
using UnityEngine;

public class ServerTipMsg {
	public string key;
	public string[] est;
}

public class GcInfo
{
	
}
public class BaseVO
{
	public const int ERR_CODE_2002 = 2002;
	public string action;
	public PlayerInfo playerInfo;
	public ChatInfoVO chatInfo;
	public bool success;
    public double requsettime;
	/// <summary>
	/// 非系统通用返回码，不要无条件写死，包括每个命令自定义返回码都不要写死
	/// 需要设置异常时，设置success=false即可
	/// </summary>
	public int code;
	public String message;
	public ServerTipMsg[] tip;
	public TrackVO track;
	public ExtraVO extra;
	/// <summary>
	/// 预加载图片协议，客户端收到BaseVO如果有值，添加到预加载列表
	/// </summary>
	public OTAPreLoadVO images;

	public ItemVO[] items_new;
	
	public ELogicCode logicCode;
	/// <summary>
	/// 请求服务器的时候不要挂googleEvents，挂到的话，服务器会收到一堆不认识的key报错
	/// </summary>
	[NonSerialized]
	public GoogleEventVO[] googleEvents;
	
	/// <summary>
	/// Both merge hooks are empty here, so calling them on a type that does not override them has
	/// no effect.
	/// </summary>
	public virtual void mergeDataFrom(object d) {}
	public virtual void mergeSelfData() {}
	/// <summary>
	/// True only when code is exactly 2002; any other code, including 0, reads false whatever
	/// success holds.
	/// </summary>
	public bool isMaintainance {
		get {
			return code == ERR_CODE_2002;
		}
	}
}


public class ExtraVO
{
	public int maintainanceRemain;
	public int banDownCount;
}

public class TrackVO {
	public const int UP_NONE = 0;
	public const int UP_FORCE = 1;
	public const int UP_OPTIONAL = 2;
	public bool restart;
	public int upgrade = 0;
	public int userOffer;
	public string releaseLogs;	
}

public class BeginnerOfferVO : PVPBaseVO {
	public long endTime;
	public BeginnerReward reward_new;
	public int countryFlag = 0;
	public string gemsFactor;
	public string otaFlag = "1";//ota标志，1显示，其余不显示
}

public class BeginnerReward{
	public int gems;
	public int gold;
	public int friendPoint;
	public int EXP;
	public DeckItemVO[] card;
	public offerItem[] item;
}

public class offerItem {
	public int itemId;
	public int count;
}
