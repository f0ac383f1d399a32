/*
 * Drives the start-up talk with the server as a chain. getURL picks the API, app and CDN URLs and
 * then fetches the server time; signIn keeps the session and the user; getGDSAndString loads game
 * data and strings; CheckOTAResource counts stale resources; preLoadEnd hands the kept user on.
 * Each stage ends in a notification, so the order of calls is set by whoever listens for them. All
 * requests go to gateway.php with an action field naming the service method.
 */
using System.Collections.Generic;
using JsonFx.Json;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// The start-up talk with the server (URLs and time, sign-in, game data and strings, OTA check)
/// and the game clock. gameTime is the server's Unix time, moved on by onSecondTick.
/// </summary>
public class ApplicationProxy : Proxy
{
	public new const string NAME = "ApplicationProxy";
	public const string GATEWAY = "gateway.php";

	/// <summary>
	/// Stays 0 until a server time is first set, and onSecondTick does not advance it before then.
	/// </summary>
	public long gameTime;
	private UserVO user;

	public ApplicationProxy()
		: base(NAME)
	{
	}

	private Dictionary<string, string> Fields(string action)
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		fields.Add("action", action);
		return fields;
	}

	public void initServer(string url)
	{
		ApplicationVO.rootServer = url;
		ApplicationVO.apiServer = url;
	}

	public void getURL()
	{
		Dictionary<string, string> fields = Fields("GameService.getURL");
		fields.Add("gameVersion", ApplicationVO.gameVersion);
		DServerConnection.instance.Post<URLVO>(GATEWAY, fields, OnURL);
	}

	private void OnURL(URLVO vo)
	{
		// The redirect applies only when it is allowed and the server sent a non-empty URL;
		// otherwise apiServer keeps the value from initServer.
		if (!ApplicationVO.ForbidServerURLRedirection && !string.IsNullOrEmpty(vo.serverUrl))
		{
			ApplicationVO.apiServer = vo.serverUrl;
		}
		ApplicationVO.appUrl = vo.appUrl;
		ApplicationVO.cdnUrl = vo.cdnUrl;
		getServerTime(false);
	}

	/// <summary>
	/// Sets the clock from the server; the first time (not a resync) tells that it is loaded.
	/// </summary>
	public void getServerTime(bool resync)
	{
		DServerConnection.instance.Post<TimeVO>(GATEWAY, Fields("GameService.getServerTime"), delegate(TimeVO vo)
		{
			SetTime(vo.time);
			if (!resync)
			{
				SendNotification("server_time_loaded");
			}
		});
	}

	private void SetTime(long time)
	{
		gameTime = time;
		ApplicationVO.serverTimeStamp = (int)time;
		// deltaTime is server seconds minus local Unix seconds: a server time of 1000100 against a
		// local 1000000 gives 100.
		ApplicationVO.deltaTime = (int)time - PrivetorUtilities.Utils.ToUnixTime(System.DateTime.Now);
	}

	public void onSecondTick()
	{
		if (gameTime > 0)
		{
			gameTime++;
		}
	}

	public void updateSeed()
	{
		DServerConnection.instance.Post<UP_SEEDVO>(GATEWAY, Fields("GameService.updateSeed"), delegate(UP_SEEDVO vo)
		{
			// The seed reply resyncs the clock too, but without the server_time_loaded
			// notification.
			SetTime(vo.time);
			ApplicationVO.chatInfo = vo.chatInfo;
		});
	}

	public void signIn()
	{
		Dictionary<string, string> fields = Fields("UserService.signIn");
		fields.Add("UDID", ApplicationVO.UDID);
		fields.Add("gameVersion", ApplicationVO.gameVersion);
		fields.Add("locale", ApplicationVO.locale);
		DServerConnection.instance.Post<UserVO>(GATEWAY, fields, OnSignIn);
	}

	private void OnSignIn(UserVO vo)
	{
		// On failure the user and session stay as they were, yet signin_result is still sent with
		// the reply.
		if (vo.success)
		{
			user = vo;
			ApplicationVO.sessionId = vo.sessionId;
			// The naid is stored only when it is non-empty, both in ApplicationVO and in the saved
			// prefs.
			if (!string.IsNullOrEmpty(vo.naid))
			{
				ApplicationVO.naid = vo.naid;
				(Facade.RetrieveProxy(PlayerPrefsProxy.NAME) as PlayerPrefsProxy).Naid = vo.naid;
			}
			if (vo.playerInfo != null)
			{
				ApplicationVO.playerId = ApplicationVO.uid = vo.playerInfo.uid;
			}
		}
		SendNotification("signin_result", vo);
	}

	public void getGDSAndString()
	{
		Dictionary<string, string> fields = Fields("GameService.upgrade");
		fields.Add("gdsVersion", ApplicationVO.gdsVersion);
		fields.Add("stringVersion", ApplicationVO.stringVersion);
		fields.Add("locale", ApplicationVO.locale);
		DServerConnection.instance.Post<UpgradeVO>(GATEWAY, fields, OnUpgrade);
	}

	private void OnUpgrade(UpgradeVO vo)
	{
		// A part without context keeps its old data and version, and PRE_GDS_STRING_OK is sent
		// either way.
		if (vo.gds != null && vo.gds.context != null)
		{
			GDSProxy.Instance.gdsVO = vo.gds.context;
			ApplicationVO.gdsVersion = vo.gds.version;
		}
		if (vo.str != null && vo.str.context != null)
		{
			DataStr.SetStrings(vo.str.context);
			ApplicationVO.stringVersion = vo.str.version;
		}
		SendNotification("PRE_GDS_STRING_OK");
	}

	/// <summary>
	/// Counts the initial OTA resources (misc, type "4") newer than the versions kept, keeps the
	/// new versions and tells the start and the end of the check.
	/// </summary>
	public void CheckOTAResource()
	{
		SendNotification("pre_load");
		List<string> pending = new List<string>();
		if (GDSProxy.Instance.gdsVO != null)
		{
			foreach (string id in GDSProxy.Instance.GetInitialMiscOTARes())
			{
				// An id never stored reads as 0, so it is pending whenever its version is above 0.
				// For example, stored 2 against 3 is pending and is then saved as 3.
				if (PlayerPrefs.GetInt("OTA_" + id, 0) < GDSProxy.Instance.GetOTAResVersion(id, "4"))
				{
					pending.Add(id);
				}
			}
		}
		SendNotification("pre_check_ota_resource_start", pending.Count);
		foreach (string id in pending)
		{
			// The new versions are saved right after the start notification and before the end
			// one.
			PlayerPrefs.SetInt("OTA_" + id, GDSProxy.Instance.GetOTAResVersion(id, "4"));
		}
		SendNotification("pre_check_ota_resource_ok");
	}

	public void reportLoadingComplete(bool hasOTA)
	{
		Dictionary<string, string> fields = Fields("GameService.reportLoadingComplete");
		fields.Add("hasOTA", hasOTA ? "1" : "0");
		DServerConnection.instance.Post<BaseVO>(GATEWAY, fields, delegate(BaseVO vo) {});
	}

	public void reportOTAComplete()
	{
		DServerConnection.instance.Post<BaseVO>(GATEWAY, Fields("GameService.reportOTAComplete"), delegate(BaseVO vo) {});
	}

	/// <summary>
	/// The preload is over: the signed-in player goes on to the tutorial or home.
	/// </summary>
	public void preLoadEnd()
	{
		// user is the reply of the last successful sign-in, or null if none succeeded.
		SendNotification("signInOk", user);
	}

	public void SendGotStringkeys(List<string> keys)
	{
		Dictionary<string, string> fields = Fields("GameService.gotStringKeys");
		fields.Add("keys", string.Join(",", keys));
		DServerConnection.instance.Post<BaseVO>(GATEWAY, fields, delegate(BaseVO vo) {});
	}

	public void SendCommonBILog(string eventName, Dictionary<string, string> info = null)
	{
		Dictionary<string, string> fields = Fields("GameService.commonBILog");
		fields.Add("event", eventName);
		if (info != null)
		{
			// info is sent as one JSON string, and only when it is given.
			fields.Add("info", JsonWriter.Serialize(info));
		}
		DServerConnection.instance.Post<BaseVO>(GATEWAY, fields, delegate(BaseVO vo) {});
	}

	/// <summary>
	/// The login reward run, shown when the server gave today's reward with this ask.
	/// </summary>
	public void getLoginReward()
	{
		DServerConnection.instance.Post<NewLoginRewardVO>(GATEWAY, Fields("UserService.getLoginReward"), delegate(NewLoginRewardVO vo)
		{
			if (vo.success)
			{
				SendNotification("show_login_rewards", vo.newLoginReward);
			}
		});
	}

	/// <summary>
	/// Makes the same request as getLoginReward, but sends the whole reply under a different
	/// notification.
	/// </summary>
	public void manualShowLoginRewards()
	{
		DServerConnection.instance.Post<NewLoginRewardVO>(GATEWAY, Fields("UserService.getLoginReward"), delegate(NewLoginRewardVO vo)
		{
			if (vo.success)
			{
				SendNotification("manul_show_login_reward", vo);
			}
		});
	}
}
