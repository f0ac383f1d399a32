/*
 * Runs the game's boot sequence and its per-second housekeeping. The constructor makes this
 * mediator the container's action handler, has the container invoke onSecondTick every second
 * after a one-second delay, and starts the server connection. OnRegister then sets PRE_INIT and
 * requests the URL. Boot notifications move curStaus through sign-in, data loading and the OTA
 * resource check to PRE_END while reporting load percentages. The second tick handles the seed
 * refresh once boot and the FTE are done, a chat proxy created after FTE completion, string-key
 * uploads and the maintenance countdown.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PrivetorLab.Core;
using PrivetorLab.ADS;
using PrivetorLab.Util;
using PrivetorUtilities;

public class MainMediator : GameModuleMediator, IActionHandler
{
	public const int ALARM_TIME = 30;
	public new const string NAME = "main_mediator";
	
	/// <summary>
	/// Set when the mediator is created; needStart measures the local clock against it.
	/// </summary>
	protected DateTime loginDTime = DateTime.Now;
	
	protected PRE_STATUS curStaus;
	protected bool fte_completed;
	
	protected int upgradeTime;

	protected bool isMaintainance;
	protected int maintainanceRemain;
	protected long maintainanceEnd;

	private int nOtaResource;
	
	protected int checkIndex;
	
	/// <summary>
	/// Guards signIn so that only one call reaches appProxy.
	/// </summary>
	protected bool _isSignIn = false;
	/// <summary>
	/// Seconds counted toward the next seed refresh.
	/// </summary>
	private int _sdTick;
	/// <summary>
	/// Counts ticks after FTE completion up to 3; the chat proxy is registered when it reaches 2.
	/// </summary>
	private int _chatTick;

	KBChatProxy _chatProxy = null;
	
	public MainMediator(MainContainer con) 
		: base(NAME, con)
	{
		con.actionHandler = this;

		//base handle
		con.InvokeRepeating("onSecondTick", 1, 1);

		initServer();
	}
	
	public MainContainer mainContainer
	{
		get {return ViewComponent as MainContainer; }
	}
	
	public override void OnRegister()
	{
		base.OnRegister();

		MainContainer.ShowConnecting(false, null, null);
		MainContainer.ignoreConnecting = true;

		curStaus = PRE_STATUS.PRE_INIT;
		
		appProxy.getURL();

		// get playerprefsproxy for client info
		PlayerPrefsProxy proxy = Facade.RetrieveProxy("PlayerPrefsProxy") as PlayerPrefsProxy;
		// init ADS
		KADS.InitMAT(proxy.Naid == string.Empty);
		KADS.InitFacebook();
	}	

	public override IList<string> ListNotificationInterests()
	{
		IList<string> notiList = base.ListNotificationInterests();
		notiList.Add("server_time_loaded");
		notiList.Add("pre_sign_up");
		notiList.Add("PRE_GDS_STRING_OK");
		notiList.Add("game_track");
		notiList.Add("restart_game");
		notiList.Add("fte_complete_fte");
		notiList.Add("result_error");
		notiList.Add("loadInfoOk");
		notiList.Add("kid_close");
		notiList.Add("start_laod_info");
		notiList.Add("pre_check_ota_resource_ok");
		notiList.Add("server_msg_to_client");	
		notiList.Add("load_percent");
		notiList.Add("pre_check_ota_resource_start");

		notiList.Add("beging_check");
		notiList.Add("end_check");

		notiList.Add("pre_loading_finished");
        
        return notiList;
    }

	public override void HandleNotification (PureMVC.Interfaces.INotification notification)
	{
		base.HandleNotification(notification);
		object body = notification.Body;
		
		switch (notification.Name) {

		case "fte_complete_fte":
        fte_completed = true;

        // mark fte status
        PlayerPrefsProxy playerPrefs = ApplicationFacade.Instance.RetrieveProxy("PlayerPrefsProxy") as PlayerPrefsProxy;
        // Only the first completion writes and saves the flag; a value already past 0 is kept.
        if(playerPrefs.FTEStatus == 0)
        {
        	playerPrefs.FTEStatus = 1;
        	PlayerPrefs.Save();
        }

			// The body must be a bool. False hides chat and loads home info; true means every FTE
			// stage is done, so game messages are unlocked.
			bool isStoryFirst = (bool)body;
			if( isStoryFirst == false )
			{
				HomePanelMediator.ShowBackgroundAni();
				
				SendNotification("show_chat", false);
				
				HomeProxy homeProxy = Facade.RetrieveProxy("HomeProxy") as HomeProxy;
				homeProxy.loadInfo();
			}
    		else
    		{
				// ALL FTE completed;

    			GameMessageProxy msgProxy = Facade.RetrieveProxy("GameMessageProxy") as GameMessageProxy;
				msgProxy.unLock();
				
				// show full screen ad
				if(FTEProxy.currFteFlag == 1)
				{
					SendNotification("notification_interstitial_ads_type", INTERSTITIALADS_TRIGGERTYPE.Pass_FTE);
				}
			}
		break;	
		case "loadInfoOk":
			appProxy.getLoginReward();
			break;
		case "server_time_loaded"://basic info from server : curStaus
			// Only the first server time reply moves on from PRE_INIT and signs in; later replies
			// change nothing here.
			if(curStaus == PRE_STATUS.PRE_INIT)
			{
				curStaus = PRE_STATUS.PRE_SIGN_OK;
				
				//notice MainContainer
				SendNotification("load_percent",65);
				
				signIn();
			}			
			break;
		case "pre_sign_up":
			curStaus = PRE_STATUS.PRE_SIGN_OK;
			
			SendNotification("load_percent",70);
			
			appProxy.getGDSAndString();
			break;
		case "PRE_GDS_STRING_OK":
			//notice MainContainer
			if(LoadingScene.IsInLoadingScreen)
			{
				SendNotification("load_percent",101);
			}
			break;
		case "pre_loading_finished":
			//load load info
			UIRoot.Broadcast("OnLocalize", true);

			//check OTA resource
			appProxy.CheckOTAResource();
			break;
		case "pre_check_ota_resource_start":
			// The body is the OTA resource count; a positive count is reported here and later
			// triggers the OTA-complete report.
			nOtaResource = (int)body;
			appProxy.reportLoadingComplete(nOtaResource > 0);
			break;
		case "pre_check_ota_resource_ok":
			// The status passes through PRE_GDS_STRING_OK while preLoadEnd runs and ends at
			// PRE_END, which the seed refresh and time sync wait for.
			curStaus = PRE_STATUS.PRE_GDS_STRING_OK;
            appProxy.preLoadEnd();
			//report OTA completed
			if(nOtaResource > 0)
			{
				appProxy.reportOTAComplete();
			}

    		curStaus = PRE_STATUS.PRE_END;
			break;
		case "restart_game":
			restartGameWithTip(body as string);
			break;
		case "result_error":
			BaseVO vo = body as BaseVO;
			handlerError(vo);
			break;
		case "server_msg_to_client":
			ServerTipMsg[] tips = body as ServerTipMsg[];
			// Shows each tip in turn; the body must be a ServerTipMsg array.
			foreach(ServerTipMsg tip in tips)
			{
				mainContainer.ShowHintMsg(tip);
			}
			break;
		case "load_percent":
			mainContainer.setLoadPercent((int)body);
			break;
		default:
			handleNTF(notification.Name, body);
			break;
		}
	}

	protected void handleNTF(String name, object body)
	{
		KDebug.Log("MainMediator handleNTF  name:{0}  body:{1}", name, body);
	}
	
	protected void handlerError(BaseVO vo)
	{
		if(vo.code == BaseVO.ERR_CODE_2002)
		{
			//MAINTAINANCE
			isMaintainance = true;
			// The end is kept as an absolute game time: gameTime 1000 with 300 remaining gives
			// 1300.
			maintainanceEnd = appProxy.gameTime + vo.extra.maintainanceRemain;
		}
	}

	protected void restartGameWithTip(string tipstr, bool trans = false)
	{
		// With trans set, the tip is a string key and is translated first; the fatal-error action
		// uses this.
		if(trans && tipstr != null)
			tipstr = DataStr.getString(tipstr);
		RestartGame(tipstr);
	}

	protected void RestartGame(string tip)
	{
		KDebug.Log("==============restartGameWithTip: {0}==================", tip);
		DServerConnection.connectionEnabled = false;
		MainContainer.ShowConnecting(false, null, null);
		
		// A null tip restarts at once; otherwise the restart waits for the OK button of a
		// confirmation.
		if(tip != null)
		{
			ConfirmationVO vo = new ConfirmationVO(tip, string.Empty, ConfirmationVO.BUTTON_OK, 
			                                       confirmRestartGame);
			SendNotification("showConfirmation", vo);
		}
		else
		{
			confirmRestartGame(true);
		}
	}
	
	/// <summary>
	/// The answer flag is not read. game_will_restart goes out before the music stops and
	/// LoadingScene loads.
	/// </summary>
	protected void confirmRestartGame(bool yes)
	{
		SendNotification("game_will_restart");

		SoundHelper.StopBG();
		
		Application.LoadLevel("LoadingScene");
	}
	
	protected void initServer()
	{
		string gateway = ApplicationVO.serverDict[ApplicationVO.serverSelected];
		appProxy.initServer(gateway);
	}

	protected void signIn()
	{
		if(_isSignIn)
			return;
		
		_isSignIn = true;
		appProxy.signIn();
	}

	public void handleAction(string action, object data, object sender)
	{
		switch (action)
		{
			case "ac_touch_enabled":
				SendNotification("touch_disabled", data);
                break;
            case "ac_second_tick":
				appProxy.onSecondTick();

                SendNotification("game_tick", appProxy.gameTime);

				// _chatTick stops at 3, so after FTE completion the proxy is created on the second
				// tick and this block then does nothing more.
				if(fte_completed && _chatTick <= 2)
				{
					_chatTick++;
					if(_chatTick == 2 && _chatProxy == null) 
					{
						_chatProxy = new KBChatProxy();
						Facade.RegisterProxy(_chatProxy);
					}
				}

				if(curStaus == PRE_STATUS.PRE_END && fte_completed)
				{
					// Pre-increment against ALARM_TIME 30: the refresh fires on the 31st tick and
					// the count restarts, so it comes about every 31 seconds, and it is skipped
					// while maintenance time remains.
					if(++_sdTick > ALARM_TIME)
					{
						_sdTick = 0;
						if(!isMaintainance || maintainanceRemain <= 0)
						{
							appProxy.updateSeed();
						}
					}
				}

                if (DataStr.bUpdateKeyList)
                {
                    // Collected string keys go out as one batch only when the tick passes the
                    // threshold and the list is non-empty; the list is reset after sending.
                    if (DataStr.GetStrKeyTick() > DataStr.GetStrKeyTime() && DataStr.GetStrKeyCurrentList().Count > 0)
                    {
                        appProxy.SendGotStringkeys(DataStr.GetStrKeyCurrentList());
                        DataStr.ResetCurrentStrKeyList();
                    }
                }

				if(isMaintainance)
				{
					// Recomputed each second from maintainanceEnd. With end 1300, game time 1301
					// gives -1 and the game restarts; until then the no-button confirmation is
					// sent again with the time left.
					maintainanceRemain = (int)(maintainanceEnd - appProxy.gameTime);
					if(maintainanceRemain < 0)
					{
						confirmRestartGame(true);
						return;
					}

					ConfirmationVO vo = new ConfirmationVO(DataStr.getString("game.maintainance", 
										Utils.ts2HMS(maintainanceRemain)), 
					                       null, ConfirmationVO.BUTTON_NONE);
					SendNotification("showConfirmation",vo);
				}
				break;
			case "ac_sync_time":
				if(curStaus == PRE_STATUS.PRE_END && fte_completed)
					appProxy.getServerTime(true);
				break;
			case "ac_pause":
				SendNotification("app_pause", data);
				
				// data is the pause flag, so false means the app has come back to the foreground.
				if(!(bool)data)
					appBecameActive();
				else
					appEnterBackGround();
				break;
			case "ac_fatal_error":
				restartGameWithTip("game.restart.fatal_error", true);
            	break;
			case "ac_quit_op":
				if(_chatProxy != null)
				{
					_chatProxy.closeConnect();
				}
				break;
		}
	}

	protected void appBecameActive()
	{
		// A new day since login restarts the game through a delayed callback; otherwise the
		// background music resumes.
		if(needStart())
		{
			//daily loop
			FPSDisplay.SetTimeout(50, () => {
				restartGameWithTip("game.restart.dayloop", true);
			});
		}
		else
		{
			SoundHelper.ContineBG();
		}
	}
	
	protected void appEnterBackGround()
	{
		SoundHelper.PauseBG();
	}
	
	protected bool needStart()
	{
		bool ret = false;
		
		//cross day
		DateTime curDT = DateTime.Now;
		// A new day starts at 4:00 local time. Login at 02:00 and now 05:00 the same day restarts;
		// 10:00 to 23:00 the same day does not; 23:00 to 03:00 the next day does not until 04:00.
		// A gap of a full day or more always restarts.
		ret = ((curDT - loginDTime).Days >= 1 || (curDT.Hour >= 4 && (curDT.Day != loginDTime.Day || loginDTime.Hour < 4)));
		  
		return ret;
	}
}
