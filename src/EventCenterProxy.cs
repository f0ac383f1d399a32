using System.Collections.Generic;
using PureMVC.Patterns;

/// <summary>
/// Fetches the event list. GetEventCenter opens the event center, focused on the event whose
/// position id is focusPosId when there is one; GetEventList and RefreshData only hand on the list.
/// </summary>
public class EventCenterProxy : Proxy
{
	public new const string NAME = "EventCenterProxy";

	public static string focusPosId = string.Empty;
	public static bool doNotClearFocusPosIdOnce = false;
	public static bool showEventList = true;

	/// <summary>
	/// The module the event center was opened from, which "go now" returns to instead of opening it.
	/// </summary>
	public string popUpParentModule;

	public EventCenterProxy() : base(NAME)
	{
	}

	public void GetEventCenter()
	{
		PostEventList(OnEventCenter);
	}

	public void GetEventList()
	{
		PostEventList(OnEventList);
	}

	public void RefreshData()
	{
		GetEventList();
	}

	private void PostEventList(CompleteCallBack<EventCenterVO> callback)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "EventCenterService.getEventList");
		DServerConnection.instance.Post<EventCenterVO>("gateway.php", dict, callback);
	}

	private void OnEventCenter(EventCenterVO vo)
	{
		if (!vo.success)
		{
			return;
		}
		if (!string.IsNullOrEmpty(focusPosId) && vo.EventItems != null)
		{
			foreach (EventItemInfo e in vo.EventItems)
			{
				if (e != null && e.posID == focusPosId)
				{
					vo.curId = e.id;
					SendNotification("get_event_center_byid", vo);
					return;
				}
			}
		}
		SendNotification("show_event_center", vo);
	}

	private void OnEventList(EventCenterVO vo)
	{
		if (vo.success)
		{
			SendNotification("getEventList", vo);
		}
	}
}
