/*
 * Pop-up list of recent summon events. While it is active a screen mask is shown. SetContent
 * replaces any previous rows with one new row per non-null event and shows a placeholder label
 * when the event list is empty. The close button, wired in Start, deactivates the object, and
 * OnDisable then removes the mask.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrivetorUtilities;
public class GachaRecentView : MonoBehaviour {

	public GameObject closeBtn;

	public UIDraggablePanel dragPanel;

	public GachaEventItem eventItemPrefab;

	public UITable table;

	public UILabel noRecent;

	GachaEventsVO gachaEventsVo;

	#region List Of Event
	/// <summary>
	/// Rows created by SetContent. ClearEventsList destroys and empties them before each refill.
	/// </summary>
	public List<GachaEventItem> eventList = new List<GachaEventItem>();
	#endregion


	void Start()
	{
		UIEventListener.Get(closeBtn).onClick = OnCloseClicked;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		MainContainer.ShowScreenMask(true,false,false, null, null, 0.6f);
	}

	void OnDisable()
	{
		MainContainer.ShowScreenMask(false,false,false, null, null, 0.6f);
	}
	
	public void OnCloseClicked(GameObject go)
	{
	    this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// A null vo is ignored and the current rows stay. vo.events must be non-null.
	/// </summary>
	public void SetContent(GachaEventsVO vo)
	{
		if(vo == null){
			return;
		}
		gachaEventsVo = vo;
		//we need to clear it first, before each time we set it.
		ClearEventsList();
		//add events in to the scrollview.
		if(vo.events.Length <= 0)
		{
			noRecent.gameObject.SetActive(true);
		}else{
			noRecent.gameObject.SetActive(false);
		}
		foreach(GachaEventVO eventVo in vo.events)
		{
			// Null entries get no row.
			if(eventVo != null)
			{
				GachaEventItem eventItem = Instantiate(eventItemPrefab) as GachaEventItem;
				eventItem.gameObject.transform.parent = table.gameObject.transform;
				eventItem.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
				eventItem.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				eventItem.SetContent(eventVo);

				eventList.Add(eventItem);
			}
		}
		
		// Lay out the new rows, then scroll back to the start.
		table.Reposition();
		dragPanel.ResetPosition();
		

	}

	public void ClearEventsList()
	{
		table.Reposition();
		dragPanel.ResetPosition();

		foreach (GachaEventItem item in eventList) {
			if(item.gameObject != null){
				// DestroyImmediate removes each row within this call rather than at the end of the
				// frame, so old rows are gone before SetContent adds new ones.
				DestroyImmediate(item.gameObject);
			}
		}
		eventList.Clear();

		dragPanel.ResetPosition();

	}

	IEnumerator ResetPosition()
	{
		yield return 2;
		table.Reposition();
		dragPanel.ResetPosition();
	}

}
