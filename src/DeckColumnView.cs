/*
 * A draggable column of four card slots, laid out horizontally or vertically. Slots are created in
 * Awake and placed by Reposition. Their gestures come back through OnLongPress, OnDraging, OnDrop
 * and the click methods, which move or scale the column and raise the matching events. While
 * dragging, the column moves only across its own axis and is lifted to z -100; OnDrop puts it back
 * at z -1. bDragging ties the calls together: the first drag call records the start state and
 * OnDrop clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DeckColumnView : MonoBehaviour {

    public enum Direction
    {
        Horizontal,
        Vertical,
    }
    public DeckColumnItemView deckItemPrefab;
    public DeckColumnView.Direction direction;
    public int mIndex;

	public float spacing = 135f;
    public int currentPosition = -1;
    bool bDragging;
    Vector3 mInitPos;

    /// <summary>
    /// Latest drag delta, kept for dragHandler listeners, which receive null args.
    /// </summary>
    public Vector2 mLastDelat = new Vector2( 0, 0 );
    Vector3 mLastPos;
    Plane mPlane;

    public bool isDragable = true;
    List<DeckColumnItemView> mList = new List<DeckColumnItemView>();

    public event EventHandler<SimpleEventArgs> dragHandler;
    public event EventHandler<SimpleEventArgs> dropHandler;
    public event EventHandler<SimpleEventArgs> clickHandler;
    public event EventHandler<SimpleEventArgs> dbClickHandler;

    void Awake()
    {
        // Creates four slots at the origin; Reposition spreads them out.
        for (int i = 0; i < 4; i++)
        {
            DeckColumnItemView dcView = GameObject.Instantiate(deckItemPrefab) as DeckColumnItemView;
            dcView.transform.parent = transform;
            dcView.transform.localPosition = new Vector3(0, 0, 0);
            dcView.transform.localScale = new Vector3(1, 1, 1);
            mList.Add(dcView);
        }
    }

    // Use this for initialization
    void Start () {
    }

    void OnDisable()
    {
        // Ends a drag that is cut off by disabling, so the column returns to z -1 and dropHandler
        // still fires.
        if (bDragging)
        {
            OnDrop();
        }
    }

    public void SetAlpha(bool bTransparent)
    {
        foreach (DeckColumnItemView view in mList)
        {
            view.SetAlpha(bTransparent);
        }
    }

    public List<DeckColumnItemView> GetItems()
    {
        return mList;
    }

    public void Reposition()
    {
        // Slot i sits i times spacing along the column's axis, downward when vertical. With
        // spacing 135, slot 2 is at x 270 or y -270, always at z -1.
        for (int i = 0, indx = mList.Count; i < indx; i++){
			float x = 0;
			float y = 0;
			float z = -1;
			if (direction == Direction.Horizontal){
				x = i * spacing;
			}else{
				y = -i * spacing;
			}
			mList[i].transform.localPosition = new Vector3(x, y, z);
		}
    }

    public void OnLongPress(bool pressed)
    {
        // A long press enlarges the whole column by 10 percent on x and y; release restores it.
        float scale = pressed ? 1.1f : 1f;
        transform.localScale = new Vector3(scale, scale, 1f);
    }

    public void OnDrag(Vector2 delta, Vector3 offset)
	{
		// The first call records the start position, and later offsets apply relative to it until
		// OnDrop clears bDragging.
		if (!bDragging)
        {
            bDragging = true;
            mInitPos = transform.localPosition;
        }

        // Zeroing the along-axis part keeps only movement across the column, so a horizontal
        // column moves only vertically.
        if (direction == Direction.Horizontal)
        {
            offset.x = 0;
        }
        else
        {
            offset.y = 0;
        }
        // z -100 lifts the dragged column in front of the others.
        offset.z = -100;
        transform.localPosition = mInitPos + offset;
        mLastDelat = delta;

        if (this.dragHandler != null)
        {
            dragHandler(this, null);
        }

    }

    public void OnDraging(Vector2 delta)
    {
        //mouse
        if (!bDragging)
        {
            bDragging = true;
            mLastPos = UICamera.lastHit.point;
            Transform trans = UICamera.currentCamera.transform;
            UIPanel panel = GetComponent<UIPanel>();
            mPlane = new Plane((panel != null ? panel.cachedTransform.rotation : trans.rotation) * Vector3.back, mLastPos);
        }

        Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
        float dist = 0f;

        // When the ray misses the plane the column doesn't move and no event is raised.
        if (mPlane.Raycast(ray, out dist))
        {
            Vector3 currentPos = ray.GetPoint(dist);
            Vector3 amountMoved = currentPos - mLastPos;
            mLastPos = currentPos;

            // Pure z movement skips the filter; z is overwritten just below anyway.
            if (amountMoved.x != 0f || amountMoved.y != 0f)
            {
                amountMoved = transform.InverseTransformDirection(amountMoved);
                // Only movement across the column is kept, as in OnDrag: local y for a horizontal
                // column, local x for a vertical one.
                amountMoved.Scale(direction == Direction.Horizontal ? new Vector3(0f, 1f, 0f) : new Vector3(1f, 0f, 0f));
                amountMoved = transform.TransformDirection(amountMoved);
            }

            transform.position += amountMoved;
            Vector3 pos = transform.localPosition;
            pos.z = -100;
            transform.localPosition = pos;
            
            mLastDelat = delta;
            if (this.dragHandler != null)
            {
                dragHandler(this, null);
            }
        }
    }

    public void OnDrop()
    {
        // Only z is reset; the column keeps the x and y it was dragged to, and the drop listener
        // decides what follows.
        bDragging = false;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -1);
        if (this.dropHandler != null)
        {
            dropHandler(this, null);
        }
    }

	public void OnOneClick(DeckColumnItemView view)
	{
        if (this.clickHandler != null)
        {
            clickHandler(this, new SimpleEventArgs(view));
        }
	}

    public void OnDbClick(DeckColumnItemView view)
    {
        if (this.dbClickHandler != null)
        {
            dbClickHandler(this, new SimpleEventArgs(view));
        }
    }

}
