/*
 * Shows event icons in two copies of the same strip, one per grid, and every sumTime (5) seconds
 * tweens both strips one item further left. SetContent rebuilds the icons from an EventCenterVO
 * and resets the step counters, and Update drives the timer. Scrolling runs only when there are at
 * least two items. ClearEventsList destroys the icons, stops the timer and releases the pooled
 * event center images.
 */
using UnityEngine;
using System.Collections.Generic;
using PrivetorUtilities;

public class EventCenterButton: MonoBehaviour {
	public EventCenterIcon iconPrefab;
	
	public UIGrid grid;
	public UIGrid grid2;
	public TweenPosition tp1;
	public TweenPosition tp2;
	private EventCenterVO eventsVo;
	List<EventCenterIcon> iconList = new List<EventCenterIcon>();
	/// <summary>
	/// Negative, so each step moves the strips left by 302 units.
	/// </summary>
	float itemWidth=-302;
	float ItemHeight = 82;
	float curPos1;
	float curPos2 = 302;
	float startPos1 ;
	float startPos2 = 302;
	float startTime = -1;
	float sumTime = 5;
	float showTime = -1;
	int step1 = 1;
	int step2 = 1;
	int itemCount1;
	int itemCount2;
	bool beginCounting;
	bool stop1 = true;
	bool stop2 = false;
	float updateTime;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		UpdateAnimTimer();
	}
	private void UpdateAnimTimer()
	{
		if(beginCounting){
			// realtimeSinceStartup keeps the interval independent of Time.timeScale.
			showTime = Time.realtimeSinceStartup - startTime;
			if(showTime > sumTime){
				startTime = Time.realtimeSinceStartup;
				tp1.ResetToBegin();
				// Each step moves both strips one item; grid2 starts itemCount1 items behind so one
				// strip scrolls in as the other scrolls out.
				tp1.from = new Vector3(itemWidth*(step1-1) , 0, 0);
				tp1.to = new Vector3(itemWidth*(step1) , 0, 0);
				tp1.Play(true);
				step1++;
				curPos1 = itemWidth * (step1);
				tp2.ResetToBegin();
				tp2.from = new Vector3(itemWidth*(step2-1), 0, 0);
				tp2.to = new Vector3(itemWidth*(step2), 0, 0);
				tp2.Play(true);
				step2++;
				
				// Past its last item a strip jumps behind the other one, e.g. with 3 items step1
				// goes 4 to -2, so the two strips take turns.
				if(step1 > itemCount1){
					step1 = 1 - itemCount2;
				}
				if (step2 > itemCount2){
					step2 = 1 - itemCount1;
				}
			}
		}
	
	}
	public void SetContent(EventCenterVO vo)
	{
		if(vo == null){
			return;
		}
		eventsVo = vo;
		
		beginCounting = true;
		updateTime = Time.realtimeSinceStartup;
		startTime = Time.realtimeSinceStartup;
		step1 = 1;
		if(vo.EventItems == null){
			ClearEventsList();
			return;
		}
		itemCount1 = vo.EventItems.Length;

		// grid2 starts a full strip to the right, e.g. with 3 items step2 is -2, so its first
		// tween goes from 906 to 604 while grid goes from 0 to -302.
		step2 = 1 - (vo.EventItems.Length);
		itemCount2 = vo.EventItems.Length;
		ClearEventsList();	
		foreach (EventItemInfo e in vo.EventItems)
		{
			// Each non-null item gets one icon in each grid, and both copies are tracked in
			// iconList for cleanup.
			if(e != null){
				EventCenterIcon icon = GameObject.Instantiate(iconPrefab) as EventCenterIcon;
				icon.gameObject.transform.parent = grid.gameObject.transform;
				icon.gameObject.transform.localPosition = new Vector3(0, 0, 0);
				icon.gameObject.transform.localScale = new Vector3(1, 1, 1);
				icon.SetContent(e);
				iconList.Add(icon);
			}
			if(e != null){
				EventCenterIcon icon1 = GameObject.Instantiate(iconPrefab) as EventCenterIcon;
				icon1.gameObject.transform.parent = grid2.gameObject.transform;
				icon1.gameObject.transform.localPosition = new Vector3(0, 0, 0);
				icon1.gameObject.transform.localScale = new Vector3(1, 1, 1);
				icon1.SetContent(e);
				iconList.Add(icon1);
			}
		}
		grid.repositionNow = true;
		grid2.repositionNow = true;
		grid.Reposition();
		grid2.Reposition();

		// With fewer than two items nothing is scrolled.
		if(itemCount1<2){
			beginCounting = false;
		}else{
			beginCounting = true;
		}
	}
	public void ClearEventsList()
	{
		beginCounting = false;
		grid.Reposition();
		grid2.Reposition();
		foreach (EventCenterIcon e in iconList)
		{	
			if(e.gameObject != null){
				// DestroyImmediate removes the icons at once, so the Reposition calls that follow
				// lay out empty grids.
				GameObject.DestroyImmediate(e.gameObject);
			}
		}
		iconList.Clear();
		grid.Reposition();
		grid2.Reposition();
		// unload Event Center pic
		AssetPool.Instance.Release(AssetPoolId.EVENT_CENTER);
	}
}
