/*
 * Lists achievements in a scrolling NGUI table and keeps only the rows near the visible window
 * active. SetContent drops items whose prerequisite is not completed, sorts the rest, and stacks
 * one AchievementItemView per item downward. Each frame, Update works out which rows fall inside
 * the clip panel's scrolled range and switches rows on or off at the edges of that range. Rows
 * report reward-list expansion through AddExpandingItemsNumber and DecreaseExpandingItemsNumber.
 * While any expansion is under way, every row stays active and culling pauses.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementView : MonoBehaviour {
	public AchievementItemView	AchievementItemViewPrefab;
	
	public TopStatusBar TopBarPrefab;
	public UITable ItemsRoot;
	public UIPanel ClipPanel;
	public UIDragPanelContents DragArea;
	public UIDraggablePanel DraggablePanel;
	private TopStatusBar TopBar;

	/// <summary>
	/// Running height of the rows added so far; the next row is placed at -CurrentY.
	/// </summary>
	private float CurrentY; 
	private int ItemNum;
	
	/// <summary>
	/// Inclusive index range of the rows now active; UpdateActiveItems moves these edges toward the
	/// newly computed range.
	/// </summary>
	private int CurrentTopVisibleItemIndex;
	private int CurrentBottomVisibleItemIndex; 
	
	/// <summary>
	/// Count of rows in the middle of expanding; culling runs only while this is zero.
	/// </summary>
	private int ExpandingItemsNum = 0;
	
	private bool bBackForAndroid = false;

	void Start ()
	{
		if(TopBarPrefab != null && TopBar == null)
		{
			TopBar = Instantiate(TopBarPrefab) as TopStatusBar;
			TopBar.transform.parent = transform;
			TopBar.transform.localScale = Vector3.one;
			TopBar.transform.localPosition = Vector3.zero;
			TopBar.HideAll();
			string title = DataStr.getString("common.achi.title");
			string[] arg = { title };
			TopBar.SetStatusValue(EStatusComponentID.ESC_CenterTitle, new object[] { arg });
			
			Vector3 pos = TopBar.transform.localPosition;
			TopBar.transform.localPosition = new Vector3(pos.x, pos.y, -30);
			
			SetActiveArea();
		}
		
		// OnEnable runs before Start on the first enable, when TopBar is still null, so the escape
		// response is registered here for that case.
		if(!bBackForAndroid)
		{
			EscapeResponseManager.RegisterResponse(TopBar.GoHomeTrigger.gameObject, "OnClick", 0);
			bBackForAndroid = true;
		}
	}
	
	void OnEnable()
	{
		CurrentY = 0.0f;
		if(!bBackForAndroid && TopBar != null)
		{
			EscapeResponseManager.RegisterResponse(TopBar.GoHomeTrigger.gameObject, "OnClick", 0);
			bBackForAndroid = true;
		}
	}
	
	void OnDisable()
	{
		if(bBackForAndroid)
		{
			EscapeResponseManager.UnRegisterResponse(TopBar.GoHomeTrigger.gameObject);
			bBackForAndroid = false;
		}
	}
	
	void Update()
	{
		if(ExpandingItemsNum == 0)
			UpdateActiveItems();
	}
	
	public void AddExpandingItemsNumber()
	{
		ExpandingItemsNum ++;
		// Only the first of overlapping expansions activates all rows; later ones find them
		// already active.
		if(ExpandingItemsNum == 1)
		{
			ActivateItems();
		}
	}
	
	public void DecreaseExpandingItemsNumber()
	{
		if(ExpandingItemsNum > 0)
			ExpandingItemsNum --;
	}
	
	/// <summary>
	/// Orders completed unclaimed items first, then incomplete ones, then claimed ones, each group
	/// by ascending ID, with nulls last. For example, IDs 3 (claimed), 5 (completed) and 7
	/// (neither) plus a null sort as 5, 7, 3, null.
	/// </summary>
	static int compare(AchievementItemVO x, AchievementItemVO y)
	{
		if(x == null)
			return 1;
		if(y == null)
			return -1;
		if(x.ID == y.ID)
			return 0;
		
		if(x.IsClaimed () && y.IsClaimed())
			return x.ID > y.ID ? 1 : -1;
		else if(x.IsClaimed())
			return 1;
		else if(y.IsClaimed())
			return -1;
		
		if(x.IsCompleted () && y.IsCompleted())
			return x.ID > y.ID ? 1 : -1;
		else if(x.IsCompleted())
			return -1;
		else if(y.IsCompleted())
			return 1;
		
		return x.ID > y.ID ? 1 : -1;
	}
	
	void Sort(ref AchievementVO vo)
	{
		System.Array.Sort(vo.items, (x, y) =>  {return compare(x, y);});
	}
	
	/// <summary>
	/// Nulls out, in place, each item whose DependencyAchievementID is positive and whose
	/// prerequisite is not completed or is absent. A prerequisite already nulled earlier in the
	/// loop counts as absent. The sort then moves these nulls to the end.
	/// </summary>
	static void HandleAchievementDependency(ref AchievementVO achieve)
	{
		for(int i = 0; i < achieve.items.Length; ++i)
		{
			AchievementItemVO itemvo = achieve.items[i];
			if(itemvo == null || itemvo.DependencyAchievementID <= 0)
				continue;
			
			bool bCompleted = false;
			foreach(AchievementItemVO itemvo_t in achieve.items)
			{
				if(itemvo_t == null)
					continue;
				
				if(itemvo_t.ID == itemvo.DependencyAchievementID)
				{
					bCompleted = itemvo_t.IsCompleted ();
					break;
				}
			}
			
			if(!bCompleted)
			{
				achieve.items[i] = null;
			}
		}
	}
	
	public void SetContent(AchievementVO achieve)
	{
		Clear();
		
		HandleAchievementDependency(ref achieve);
		
		Sort (ref achieve);
		
		// Nulls sort last, so the first null ends the list.
		foreach(AchievementItemVO itemvo in achieve.items)
		{
			if(itemvo == null)
				break;
			
			AddItem (itemvo);
		}
		
		RepositionItems();
		
		SetActiveArea();
		
		ClipPanel.transform.localPosition = Vector3.zero;
		DraggablePanel.transform.localPosition = Vector3.zero;
		DraggablePanel.ResetPosition();
		
		CurrentTopVisibleItemIndex = 0;
		CurrentBottomVisibleItemIndex = ItemNum - 1;
	}
	
	public void AddItem(AchievementItemVO vo)
	{
		ItemsRoot.hideInactive = false;
		AchievementItemView newItem = Instantiate(AchievementItemViewPrefab) as AchievementItemView;
		newItem.gameObject.transform.parent = ItemsRoot.transform;
		newItem.gameObject.transform.localScale = Vector3.one;
		newItem.gameObject.transform.localPosition = new Vector3(0,-CurrentY,0);
		
		// The second argument tells the row whether it starts more than one screen height down the
		// list.
		newItem.SetContent(vo, CurrentY > UIRoot.screenHeight);
		
		newItem.Owner = this;
		
		// Advances by the row's measured height, so rows of different heights stack without gaps.
		CurrentY += NGUIMath.CalculateRelativeWidgetBounds(newItem.gameObject.transform).size.y;
		ItemNum++;
	}
	
	public void RepositionItems()
	{
		ActivateItems();
		// All rows are activated first so the table lays out every row.
		ItemsRoot.repositionNow = true;
	}
	
	public void ActivateItems()
	{
		List<Transform> children = ItemsRoot.children;
		foreach (Transform child in children)
        {
            child.gameObject.SetActive (true);	
        }
		
		CurrentTopVisibleItemIndex = 0;
		CurrentBottomVisibleItemIndex = ItemNum - 1;
	}
	
	/// <summary>
	/// Walks the rows from the top, counting 230 per row or 368 when its rewards list is expanded.
	/// It finds the first row reaching offset y and the last row reaching y plus one screen height.
	/// For example, with y 500, screen height 960 and no expanded rows, the sums 230, 460, 690 give
	/// topIdx 2, and 920 through 1610 give botIdx 6. With y at or below zero, the top is row 0.
	/// </summary>
	void CalcTopVisibleItemIndex(float y, ref int topIdx, ref int botIdx)
	{
		List<Transform> children = ItemsRoot.children;
		int count = children.Count;
		if(count <= 0)
			return ;
		
		topIdx = botIdx = 0;
		float startYOff = 0.0f;
		float endYOff = y + UIRoot.screenHeight;
		int i = 0;
		if(startYOff < y)
		{
			do
			{
				Transform child = children[i++];
				AchievementItemView view = child.GetComponent<AchievementItemView>();
				if(view.bRewardsListExpanded)
					startYOff += 230 + 138;
				else
					startYOff += 230;
				
			}while(startYOff < y && i < count);
			topIdx = i - 1;
			botIdx = i - 1;
		}

		if(startYOff < endYOff && i < count)
		{
			do
			{
				Transform child = children[i++];
				AchievementItemView view = child.GetComponent<AchievementItemView>();
				if(view.bRewardsListExpanded)
					startYOff += 230 + 138;
				else
					startYOff += 230;
			}while(startYOff < endYOff && i < count);
			botIdx = i - 1;
		}
	
	}
	
	public void UpdateActiveItems()
	{
		Vector3 pos = ClipPanel.transform.localPosition;
		float startY = pos.y ;
		float endY = pos.y + UIRoot.screenHeight ;
		int topIdx = 0, botIdx = 0;
		
		CalcTopVisibleItemIndex(startY, ref topIdx, ref botIdx);
		
		// Reads the child list with hideInactive off so rows already deactivated stay in it and
		// indices match the computed range, then restores the flag.
		bool hideInactive = ItemsRoot.hideInactive;
		ItemsRoot.hideInactive = false;
		
		List<Transform> children = ItemsRoot.children;
		ItemsRoot.hideInactive = hideInactive;
		int count = children.Count;
		if(count <= 0)
			return ;
		if(topIdx < 0)
			topIdx = 0;
		if(botIdx >= count)
			botIdx = count - 1;
		
		// Moves each edge one row at a time, turning off rows that left the range and turning on
		// rows that entered it, on both the GameObject and the row view.
		if(topIdx != CurrentTopVisibleItemIndex)
		{
			while(topIdx > CurrentTopVisibleItemIndex)
			{
				children[CurrentTopVisibleItemIndex].gameObject.SetActive(false);
				
				AchievementItemView view = children[CurrentTopVisibleItemIndex].gameObject.GetComponent<AchievementItemView>();
				if(view != null)
					view.SetActive(false);
				
				CurrentTopVisibleItemIndex ++;
			}
			
			while(topIdx < CurrentTopVisibleItemIndex)
			{
				CurrentTopVisibleItemIndex --;
				children[CurrentTopVisibleItemIndex].gameObject.SetActive(true);
				
				AchievementItemView view = children[CurrentTopVisibleItemIndex].gameObject.GetComponent<AchievementItemView>();
				if(view != null)
					view.SetActive(true);
			}
		}
		
		if(botIdx != CurrentBottomVisibleItemIndex)
		{
			while(botIdx < CurrentBottomVisibleItemIndex)
			{
				children[CurrentBottomVisibleItemIndex].gameObject.SetActive(false);
				AchievementItemView view = children[CurrentBottomVisibleItemIndex].gameObject.GetComponent<AchievementItemView>();
				if(view != null)
					view.SetActive(false);
				
				CurrentBottomVisibleItemIndex --;
			}
			
			while(botIdx > CurrentBottomVisibleItemIndex)
			{
				CurrentBottomVisibleItemIndex ++;
				children[CurrentBottomVisibleItemIndex].gameObject.SetActive(true);
				
				AchievementItemView view = children[CurrentBottomVisibleItemIndex].gameObject.GetComponent<AchievementItemView>();
				if(view != null)
					view.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Fits the drag area and clip range to the screen below the top bar. The height h is screen
	/// height minus bar height, centred at -h/2; for example, screen height 960 and bar height 96
	/// give h 864 and y -432. Widths and x are kept.
	/// </summary>
	void SetActiveArea()
	{
		if(TopBar == null)
			return;
		
		float w = DragArea.transform.localScale.x;
		float h_off = NGUIMath.CalculateRelativeWidgetBounds(TopBar.gameObject.transform).size.y;
		float h = UIRoot.screenHeight - h_off;
		DragArea.transform.localScale = new Vector3(w, h, 1);
		
		float x, y, z;
		x = DragArea.transform.localPosition.x;
		z = DragArea.transform.localPosition.z;
		
		y = -h/2;
		DragArea.transform.localPosition = new Vector3(x, y, z);
		
		x = ClipPanel.clipRange.x;
		w = ClipPanel.clipRange.z;
		ClipPanel.clipRange = new Vector4(x, y, w, h);
	}
	
	public void Clear()
	{
		ItemNum = 0;
		CurrentY = 0.0f;
		
		// Destroy takes effect only at the end of the frame, so the children are also detached to
		// leave the table empty at once, and the table's children list is cleared as well.
		int itemCount = ItemsRoot.transform.GetChildCount();
		for(int i=0; i < itemCount; i++)
		{
			Transform child = ItemsRoot.transform.GetChild(i);
			Destroy(child.gameObject);
		}
		ItemsRoot.transform.DetachChildren();
		
		List<Transform> children = ItemsRoot.children;
		if(children!=null)
		{
			foreach (Transform child in children) 
			{
				if(child != null && child.gameObject != null)
					Destroy(child.gameObject);
			}
			children.Clear();
		}
	}
	
	
	public void ReleaseItems()
	{
		// Passing true includes rows that culling has deactivated, so their ItemObj instances are
		// cleaned too.
		ItemObj[] items = GetComponentsInChildren<ItemObj>(true);
		foreach(ItemObj obj in items)
		{
			HDebug.Log ("ITEM CLEAR\n");
			obj.Clean();
		}
	}
}
