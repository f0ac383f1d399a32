/*
 * Mediates the event center panel, reacting to notifications that open, refresh, focus and close
 * it. Opening notifications store the EventCenterVO in ecVo, push this module and show the panel
 * behind a screen mask; closing ones hide it, release the pooled event center images and pop, with
 * "go_now_event_center" passing a set of ids to Pop. On every game_tick it looks for a
 * non-permanent event whose end time has passed, asks EventCenterProxy to refresh, then waits
 * MAX_WAITING_TIME ticks before looking again. Switching out clears EventCenterProxy.focusPosId
 * unless doNotClearFocusPosIdOnce was set, and that flag is used up.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PrivetorUtilities;
using UnityEngine;

public class EventCenterMediator : GameModuleMediator
{
	public new const string NAME="EventCenterMediator";
	/// <summary>
	/// Counted in game_tick notifications, not seconds.
	/// </summary>
	private const int MAX_WAITING_TIME = 60;
	public EventCenterVO ecVo;

	public bool active = true;
	/// <summary>
	/// Zero means checking is on; a positive value counts ticks since the last refresh request.
	/// </summary>
	private int waiting_time = 0;

	public EventCenterMediator (EventCenterPanel view) : base (NAME, view)
	{
	}

	override public string GetModuleName()
	{
		return ("show_event_center");
	}
	
	override public void OnRegister ()
	{
		base.OnRegister();
	}
	
	override public void OnModuleSwitchedIn ()
	{
		base.OnModuleSwitchedIn();

		if (ecVo != null)
		{
			// Re-renders the last stored data with focus id 0 when the module becomes active
			// again.
			eventCenterPanel.SetContent(ecVo, 0);
		}

		MainContainer.SetBackground ("Bg/bg_deck");
		MainContainer.HideSideBar (true, null);
	}
	
	override public IList<string> ListNotificationInterests ()
	{
		IList<string> list = base.ListNotificationInterests();
		list.Add ("getEventCenter");
		list.Add ("module_event_center");
		
		list.Add ("show_event_center");
		list.Add ("close_event_center");
		list.Add ("get_event_center_byid");
		list.Add ("go_now_event_center");
		list.Add ("set_current_active_posid_to_focus_id");
		
		list.Add ("game_tick");
		list.Add ("getEventList");
		return list;
	}
	
	override public void HandleNotification (INotification notification)
	{
		base.HandleNotification(notification);
		object body = notification.Body;
		
		switch(notification.Name)
		{
		case "getEventCenter":
			break;
		case "module_event_center":
			break;
		case "show_event_center":
		{
			Push(false, true);
			EventCenterVO ecVo = notification.Body as EventCenterVO;
			// _PushSelf reads this.ecVo, so the field must be set first; a body that is not an
			// EventCenterVO throws there.
			this.ecVo = ecVo;
			_PushSelf();
			eventCenterPanel.gameObject.SetActive(true);
			eventCenterPanel.SetContent(ecVo,0);
			
			if(!ecVo.IngoreMask){
				MainContainer.ShowScreenMask(true, false, false, null, null, 0.1f);
			}
			break;
		}
		case "close_event_center":
		{
			eventCenterPanel.gameObject.SetActive(false);
			MainContainer.ShowScreenMask(false, false, false, null, null, 0.6f);

			// unload Event Center pic
			AssetPool.Instance.Release(AssetPoolId.EVENT_CENTER);

			Pop(true);
			break;
		}
		case "get_event_center_byid":
		{
			Push(false, true);
			EventCenterVO ecVo = notification.Body as EventCenterVO;
			this.ecVo = ecVo;
			eventCenterPanel.gameObject.SetActive(true);
			// Opens the panel focused on ecVo.curId; a body that is not an EventCenterVO throws
			// here.
			eventCenterPanel.SetContent(ecVo, ecVo.curId);
			
			// Unlike show_event_center, the mask is shown here whether or not IngoreMask is set.
			MainContainer.ShowScreenMask(true, false, false, null, null, 0.1f);
			break;
		}
		case "go_now_event_center":
		{
			eventCenterPanel.gameObject.SetActive(false);
			HashSet<string> subId = notification.Body as HashSet<string>;
			MainContainer.ShowScreenMask(false, false, false, null, null, 0.6f);


			// unload Event Center pic
			AssetPool.Instance.Release(AssetPoolId.EVENT_CENTER);

			Pop(subId, true);
			break;
		}
		case "set_current_active_posid_to_focus_id":
		{
			setCurrentSelectIdToFocusPosId();
			break;
		}
		case "game_tick":
		{
			RefreshData();
			break;
		}

		case "getEventList":
		{
			EventCenterVO ecVo = notification.Body as EventCenterVO;
			this.ecVo = ecVo;
			// While the panel is hidden the data is only stored, to be shown by
			// OnModuleSwitchedIn.
			if (eventCenterPanel.gameObject.activeInHierarchy)
			{
				eventCenterPanel.SetContent(ecVo, 0);
			}
			break;
		}
		}
	}
	private void _PopSelf()
	{
		if(!ecVo.IngoreMask){
			MainContainer.ShowScreenMask(false, false, false, null, null, 0.6f);
		}
		eventCenterPanel.gameObject.SetActive(false);

		EventCenterProxy ecp = ApplicationFacade.Instance.RetrieveProxy("EventCenterProxy") as EventCenterProxy;
		// Hides the panel, removes the mask unless IngoreMask is set, and asks EventCenterProxy
		// for a new event list.
		ecp.GetEventList();
	}
	private void _PushSelf()
	{
		if(!ecVo.IngoreMask){
			MainContainer.ShowScreenMask(true, false, false, null, null, 0.6f);
		}
		eventCenterPanel.gameObject.SetActive(true);
	}
	
	override public void OnModuleSwitchedOut ()
	{
		base.OnModuleSwitchedOut();
		
		// A one-shot flag: it keeps focusPosId for a single switch-out and is then reset.
		if (EventCenterProxy.doNotClearFocusPosIdOnce)
		{
			EventCenterProxy.doNotClearFocusPosIdOnce = false;
		}
		else
		{
			EventCenterProxy.focusPosId = string.Empty;
		}
	}
	
	public void setCurrentSelectIdToFocusPosId()
	{
		if (eventCenterPanel.ActiveItem != null)
		{
			// Nothing changes when no item is active.
			EventCenterProxy.focusPosId = eventCenterPanel.ActiveItem.posID;
		}
	}
	
	public EventCenterPanel eventCenterPanel
	{
		get
		{
			return ViewComponent as EventCenterPanel;
		}
	}

	public override void handleAction (string action, object data, object sender)
	{
		
	}

	private void RefreshData()
	{
		if(ecVo == null || ecVo.EventItems == null)
			return;

		// After a request waiting_time is 1 and grows each tick; when it reaches 60 it resets and
		// checking resumes on that tick, so 59 ticks after the request.
		if(waiting_time >  0)
		{
			waiting_time++;
			if(waiting_time < MAX_WAITING_TIME)
				return;
			else
				waiting_time = 0;
		}

		long curTime = Utils.getUnixTime_UTC_NOW();
		foreach(EventItemInfo e in ecVo.EventItems)
		{
			// The first expired non-permanent event triggers a single refresh and ends the loop.
			if(!e.isAlways)
			{
				if(e.endTime < curTime)
				{
					EventCenterProxy ecp = ApplicationFacade.Instance.RetrieveProxy("EventCenterProxy") as EventCenterProxy;
					ecp.RefreshData();
					waiting_time = 1;
					break;
				}
			}
		}
	}
	
}
