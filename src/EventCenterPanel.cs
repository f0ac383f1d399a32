using UnityEngine;
using System.Collections.Generic;
using PrivetorUtilities;

/// <summary>
/// The event center: a strip of event icons and the chosen event's name, text and picture, with
/// "go now", which leaves for the event's module, and close.
/// </summary>
public class EventCenterPanel : MonoBehaviour
{
	public EventCenterIcon iconPrefab;
	public UIGrid grid;
	public UILabel nameLabel;
	public UILabel contentLabel;
	public OTA_UITexture picture;
	public GameObject goNowButton;
	public GameObject closeButton;

	private List<EventCenterIcon> icons = new List<EventCenterIcon>();
	private List<EventItemInfo> items = new List<EventItemInfo>();

	public EventItemInfo ActiveItem { get; private set; }

	void Awake()
	{
		UIEventListener.Get(goNowButton).onClick = OnGoNowClick;
		UIEventListener.Get(closeButton).onClick = OnCloseClick;
	}

	/// <summary>
	/// Lists the events and shows the one whose id is focusId, or the first when none has it.
	/// </summary>
	public void SetContent(EventCenterVO vo, int focusId)
	{
		foreach (EventCenterIcon icon in icons)
		{
			DestroyImmediate(icon.gameObject);
		}
		icons.Clear();
		items.Clear();
		EventItemInfo focus = null;
		if (vo != null && vo.EventItems != null)
		{
			foreach (EventItemInfo e in vo.EventItems)
			{
				if (e == null)
				{
					continue;
				}
				EventCenterIcon icon = Instantiate(iconPrefab) as EventCenterIcon;
				icon.transform.parent = grid.transform;
				icon.transform.localPosition = Vector3.zero;
				icon.transform.localScale = Vector3.one;
				icon.SetContent(e);
				UIEventListener.Get(icon.gameObject).onClick = OnIconClick;
				icons.Add(icon);
				items.Add(e);
				if (focus == null || e.id == focusId)
				{
					focus = e;
				}
			}
		}
		grid.repositionNow = true;
		ShowItem(focus);
	}

	private void ShowItem(EventItemInfo e)
	{
		ActiveItem = e;
		goNowButton.SetActive(e != null && !string.IsNullOrEmpty(e.direct));
		Utils.SetLabel(nameLabel, e != null ? e.name : null);
		Utils.SetLabel(contentLabel, e != null ? e.content : null);
		if (e != null)
		{
			picture.SetEventCenterIcon(e.img2);
		}
	}

	void OnIconClick(GameObject go)
	{
		int i = icons.IndexOf(go.GetComponent<EventCenterIcon>());
		if (i >= 0)
		{
			ShowItem(items[i]);
		}
	}

	void OnCloseClick(GameObject go)
	{
		EventCenterProxy proxy = ApplicationFacade.Instance.RetrieveProxy(EventCenterProxy.NAME) as EventCenterProxy;
		proxy.popUpParentModule = null;
		ApplicationFacade.Instance.SendNotification("close_event_center");
	}

	/// <summary>
	/// Keeps the chosen event as the focus for coming back, pops the event center and, unless the
	/// event's module is the one the center was opened from, opens that module at the event's
	/// position id.
	/// </summary>
	void OnGoNowClick(GameObject go)
	{
		EventItemInfo e = ActiveItem;
		if (e == null)
		{
			return;
		}
		EventCenterProxy proxy = ApplicationFacade.Instance.RetrieveProxy(EventCenterProxy.NAME) as EventCenterProxy;
		bool bBackToParent = e.direct == proxy.popUpParentModule;
		proxy.popUpParentModule = null;
		ApplicationFacade.Instance.SendNotification("set_current_active_posid_to_focus_id");
		EventCenterProxy.doNotClearFocusPosIdOnce = true;
		ApplicationFacade.Instance.SendNotification("go_now_event_center", new HashSet<string>());
		if (!bBackToParent)
		{
			ApplicationFacade.Instance.SendNotification("open_moduld_with_parameter", new OpenModuleWithParameterVO(e.direct, e.posID));
		}
	}
}
