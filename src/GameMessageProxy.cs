/*
 * Fetches system messages, reuses the last reply for 900 seconds, and does nothing until unLock is
 * called.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PrivetorUtilities;

using UnityEngine;

public class GameMessageProxy : Proxy
{
	public new const string NAME = "GameMessageProxy";

	public GameMessageProxy() : base(NAME)
	{
	}
	
	private SystemMessageListVO lastVO;
	private int lastId = -1;
	
	public SystemMessageListVO lastCachedMessageVO {
		 get{ return this.lastVO; }
	}
	
	private SystemMessageListVO mCachedMsg;
	private long mCacheTimestamp;

	/// <summary>
	/// Starts locked, so getSystemMessage returns at once until unLock runs.
	/// </summary>
	private bool locked = true;

	public void unLock() {
		this.locked = false;
	}
	
	public void getSystemMessage()
	{
		if ( this.locked ) {return;}
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "MessageService.getMsg");
		dict.Add("ignoreRetry","true");
		long curTime = Utils.getUnixTime_UTC_NOW();
		// mCacheTimestamp starts at 0, so the first unlocked call always posts. After that, a call
		// within 900 seconds of the last reply resends mCachedMsg; e.g. with a reply at 1000, a
		// call at 1500 uses the cache and a call at 1901 posts again.
		if ( curTime-mCacheTimestamp > 900 ) {
			DServerConnection.instance.Post<SystemMessageListVO>("gateway.php", dict, getSystemMessage_Complete);
		} else {
			Debug.Log( "read system message from cache....\n" );
			SendNotification("msg_sysmsg_reply", mCachedMsg);
		}
	}
	
	private void getSystemMessage_Complete(SystemMessageListVO vo)
	{
		this.mCachedMsg = vo;
		this.lastVO = vo;
		this.mCacheTimestamp = Utils.getUnixTime_UTC_NOW();
		SendNotification("msg_sysmsg_reply", vo);
	}
}
