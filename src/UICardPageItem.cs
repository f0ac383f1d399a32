/*
 * Holds the types behind each grid cell. UICardPageItemVO pairs a card with a mark flag that
 * outlives reuse of the slot object. UIClicker turns NGUI press and drag messages into
 * single-click, double-click, long-press and drag events by counting frames in Update.
 * UICardPageItem builds on UIClicker: it keeps its checkbox and the view-model's flag in step, and
 * sends taps, drags and marks to the handlers held by its parent UICardPage.
 */
using UnityEngine;
using System;

/// <summary>
/// The mark flag lives here, not only on the slot, so it survives sorting and slot recycling.
/// </summary>
public class UICardPageItemVO
{
    public DeckItemVO data;

    public bool isMarked = false;

    public UICardPageItemVO(DeckItemVO vo)
    {
        this.data = vo;
    }

    public UICardPageItemVO()
    {
    }

    public UICardPageItemVO(DeckItemVO vo, bool marked)
    {
        this.data = vo;
        this.isMarked = marked;
    }
}

//The easiest Clicker mock up.
public class UIClicker : MonoBehaviour
{
    /// <summary>
    /// Drag threshold: dragging begins once the summed offset exceeds 20 on either axis.
    /// </summary>
    private int vergeXY = 20;

    public bool bSingleClick = true;
    public bool bDoubleClick = true;

    //the click event's listeners.
    public event EventHandler<SimpleEventArgs> singleClickHandler;
    public event EventHandler<SimpleEventArgs> doubleClickHandler;
    public event EventHandler<SimpleEventArgs> longPressStartHandler;
    public event EventHandler<SimpleEventArgs> longPressOverHandler;
    public event EventHandler<SimpleEventArgs> draggingHandler;
    public event EventHandler<SimpleEventArgs> dragOverHandler;

    //the clickEvent check time duribility.
    private int clickTimeoutMs = 400;

    /// <summary>
    /// Long-press time in milliseconds, turned into a frame count at the current FPS.
    /// </summary>
    private int longPressTime = 500;

    //the touch is on or over.
    private bool isTouchOver = true;
    private bool isDetecting;

    //the detecting frame count.
    private int nDectecting;

    protected UnityEngine.Vector2 mOffset;
    protected UnityEngine.Vector2 mLastDelta;
    protected UnityEngine.Vector2 mDraggingMomentumInSecond;

    /// <summary>
    /// Presses counted within one detection window; 2 or more counts as a double click.
    /// </summary>
    private int nPress;

    private bool isLongPressed;

    private bool isDragging;

    /// <summary>
    /// Gesture resolution, run each frame while detecting. After release, the order is drag over,
    /// then long-press over, then double click, then single click. A single press waits for the
    /// click timeout, so a second press can still arrive.
    /// </summary>
    void Update()
    {
        if (isDetecting)
        {
            this.nDectecting++;
            if (this.isTouchOver)
            {
                this.isDetecting = false;
                if (this.isDragging)
                {
                    OnDragOver();
                }
                else if (this.isLongPressed)
                {
                    OnLongPressOver();
                }
                else if (this.nPress > 1)
                {
                    OnDbClick();
                }
                else
                {
                    if (this.isClickTimeout())
                    {
                        OnSingleClick();
                    }
                    else
                    {
                        this.isDetecting = true;
                    }
                }
            }
            else
            {
                // While held, a long press can start only for a single press that is not dragging,
                // and it starts once.
                if (!this.isDragging && this.nPress <= 1 && !this.isLongPressed && this.CheckLongPress())
                {
                    this.isLongPressed = true;
                    OnLongPressed();
                }
            }
        }
    }

    /// <summary>
    /// A press during detection only adds to nPress. A fresh press resets the offsets, the frame
    /// count and the gesture flags.
    /// </summary>
    private void OnPress(bool isPressed)
    {
        this.isTouchOver = !isPressed;
        if (isPressed)
        {
            if (this.isDetecting)
            {
                this.nPress += 1;
            }
            else
            {
                this.nPress = 1;
                this.mOffset.x = 0;
                this.mOffset.y = 0;
                this.mLastDelta.x = 0;
                this.mLastDelta.y = 0;
                this.nDectecting = 0;
                this.isDetecting = true;
                this.isLongPressed = false;
                this.isDragging = false;
            }
        }
    }

    private void OnDrag(Vector2 delta)
    {
        // mOffset sums every delta since the press, so the threshold and the dragging events see
        // the total move.
        this.mOffset += delta;
        this.mLastDelta = delta;
        CalcDraggingMomentum(delta);
        if (CheckDrag())
        {
            OnDragging();
            if (this.isLongPressed)
            {
                this.isLongPressed = false;
                OnLongPressOver();
            }
        }
    }

    /// <summary>
    /// Converts this frame's delta to units per second. For example, a delta of 10 in a 0.02 s
    /// frame gives 500.
    /// </summary>
    protected void CalcDraggingMomentum(Vector2 draggingDistance)
    {
        this.mDraggingMomentumInSecond = draggingDistance / Time.deltaTime;
    }

    public bool IsFastDraggingMomentum()
    {
        Vector2 draggingMomentumInSecond = this.GetDraggingMomentum();
        var sqrMagnitude = draggingMomentumInSecond.sqrMagnitude;
        return sqrMagnitude > 2440625f;
    }

    public Vector2 GetDraggingMomentum()
    {
        return this.mDraggingMomentumInSecond;
    }

    /// <summary>
    /// Once the threshold is crossed, isDragging stays true until the next fresh press.
    /// </summary>
    private bool CheckDrag()
    {
        if (!this.isDragging)
        {
            this.isDragging = Mathf.Abs(this.mOffset.x) > this.vergeXY || Mathf.Abs(this.mOffset.y) > this.vergeXY;
        }
        return this.isDragging;
    }

    private bool isClickTimeout()
    {
        // One frame's length in ms at the measured frame rate (a float). At 30 FPS,
        // 1000/30 ≈ 33 ms a frame, so the click timeout is 400/33 ≈ 12 frames.
        var oneFrameDurTime = 1000 / FPSDisplay.currentFps;
        return this.nDectecting > this.clickTimeoutMs / oneFrameDurTime;
    }

    /// <summary>
    /// At 60 FPS, 500 / 16.7 gives about 30 frames before a long press starts.
    /// </summary>
    private bool CheckLongPress()
    {
        var oneFrameDurTime = 1000 / FPSDisplay.currentFps;
        return this.nDectecting > this.longPressTime / oneFrameDurTime;
    }

    //handle the raw event

    /// <summary>
    /// Ons the dragging.
    /// </summary>
    public virtual void OnDragging()
    {
        if (this.draggingHandler != null)
        {
            this.draggingHandler(this, new SimpleEventArgs(this.mOffset));
        }
    }

    /// <summary>
    /// Ons the drag over.
    /// </summary>
    public virtual void OnDragOver()
    {
        if (this.dragOverHandler != null)
        {
            this.dragOverHandler(this, new SimpleEventArgs(this.mOffset));
        }
    }

    /// <summary>
    /// Ons the db click.
    /// </summary>
    public virtual void OnDbClick()
    {
        if (this.doubleClickHandler != null && this.bDoubleClick)
        {
            this.doubleClickHandler(this, new SimpleEventArgs(null));
        }
    }

    /// <summary>
    /// Fires only when bSingleClick is false, so a click is reported either here or through
    /// OnSingleClick, never by both.
    /// </summary>
    private void OnClick()
    {
        if (!this.bSingleClick && this.singleClickHandler != null)
        {
            this.singleClickHandler(this, new SimpleEventArgs(null));
        }
    }

    /// <summary>
    /// Ons the single click.
    /// </summary>
    public virtual void OnSingleClick()
    {
        if (this.singleClickHandler != null && bSingleClick)
        {
            this.singleClickHandler(this, new SimpleEventArgs(null));
        }
    }

    /// <summary>
    /// Ons the long pressed.
    /// </summary>
    public virtual void OnLongPressed()
    {
        HDebug.Log("long pressed begin\n");
        if (this.longPressStartHandler != null)
        {
            this.longPressStartHandler(this, new SimpleEventArgs(null));
        }
    }

    public virtual void OnLongPressOver()
    {
        HDebug.Log("long pressed over\n");
        if (this.longPressOverHandler != null)
        {
            this.longPressOverHandler(this, new SimpleEventArgs(null));
        }
    }

    /// <summary>
    /// Determines whether this instance is intersects the specified boundsInWorldCoord.
    /// </summary>
    /// <param name="boundsInWorldCoord">Bounds in world coord.</param>
    public bool IsIntersects(Bounds boundsInWorldCoord)
    {
        // Without a BoxCollider there is no bounds to test, so the result is false.
        BoxCollider boxCollider = this.gameObject.GetComponent<BoxCollider>();
        if (boxCollider == null)
            return false;

        if (this.isDragging)
        {
            Camera currentCamera = UICamera.currentCamera;
            if (currentCamera == null)
                return false;

            // While dragging, both boxes are compared in flat screen space, and this collider is
            // shifted by the drag offset. The bounds argument is a struct copy, so rewriting it
            // does not affect the caller.
            Vector3 min = currentCamera.WorldToScreenPoint(boxCollider.bounds.min);
            Vector3 max = currentCamera.WorldToScreenPoint(boxCollider.bounds.max);
            var currBoundsInWorldCoord = new Bounds();
            Vector3 offset = new Vector3(mOffset.x, mOffset.y, 0);

            min += offset;
            max += offset;

            min.Set(min.x, min.y, 0);
            max.Set(max.x, max.y, 0);
            currBoundsInWorldCoord.SetMinMax(min, max);

            min = currentCamera.WorldToScreenPoint(boundsInWorldCoord.min);
            max = currentCamera.WorldToScreenPoint(boundsInWorldCoord.max);

            min.Set(min.x, min.y, 0);
            max.Set(max.x, max.y, 0);
            boundsInWorldCoord.SetMinMax(min, max);

            return currBoundsInWorldCoord.Intersects(boundsInWorldCoord);
        }
        else
        {
            return boxCollider.bounds.Intersects(boundsInWorldCoord);
        }
    }
}

/// <summary>
/// One card slot of a UICardPage: its card, its party mark and its mark (the UICheckbox on it, live
/// while the mark button shows). With click and drag on, a tap asks the page's clickHandler, a
/// sideways drag asks its dragStartHandler and then dropHandler, and an upright drag scrolls the
/// pages; the answers are acted on.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(UICheckbox))]
public class UICardPageItem : UIClicker
{
    /// <summary>
    /// Set by UICardPage.SetPageInfo and shared by all items; vertical drags clamp the panel y to
    /// these bounds.
    /// </summary>
    public static float minLocalPosY;
    public static float maxLocalPosY;

    public Card card;
    public GameObject markButton;
    public GameObject partySymbol;

    public Action<UICardPageItemVO, UICheckbox> listenerMarkHandler;

    private UICardPageItemVO data;
    private int pageIndex;
    private bool marked;
    /// <summary>
    /// True while IsMarked updates the checkbox, so the resulting state change is not treated as a
    /// user tap.
    /// </summary>
    private bool syncing;
    private bool showPartySymbol = true;
    private bool dragStarted;
    private bool dragX;
    private float dragStartY;
    private UICardPage page;

    private UICheckbox checkbox
    {
        get { return GetComponent<UICheckbox>(); }
    }

    /// <summary>
    /// Looked up in the parents on first use, then cached.
    /// </summary>
    private UICardPage Page
    {
        get
        {
            if (page == null) page = NGUITools.FindInParents<UICardPage>(gameObject);
            return page;
        }
    }

    void Awake()
    {
        checkbox.onStateChange = OnCheckboxChange;
    }

    /// <summary>
    /// Writes the flag through to the view-model, so that SetContent restores it after the slot is
    /// reused.
    /// </summary>
    public bool IsMarked
    {
        get { return marked; }
        set
        {
            marked = value;
            if (data != null) data.isMarked = value;
            syncing = true;
            checkbox.isChecked = value;
            syncing = false;
        }
    }

    /// <summary>
    /// Tells listenerMarkHandler, and the page's markCardNatification when the item marked itself.
    /// </summary>
    public void Mark(bool bMarked, bool bTriggeredByItself)
    {
        // Order: the state is set first, then listenerMarkHandler runs, then the page notification
        // fires, but only for self-triggered marks.
        IsMarked = bMarked;
        if (listenerMarkHandler != null) listenerMarkHandler(data, checkbox);
        if (bTriggeredByItself && Page.markCardNatification != null) Page.markCardNatification(this, bMarked);
    }

    public void SetContent(UICardPageItemVO vo, bool visible)
    {
        data = vo;
        IsMarked = vo.isMarked;
        // The checkbox reacts only while the mark button is shown.
        checkbox.enabled = markButton.activeSelf;
        if (visible)
        {
            // The card is drawn only for visible slots; hidden slots just keep their data and
            // mark.
            card.SetContent(vo.data);
            setEnablePartySymbol(showPartySymbol);
        }
    }

    public UICardPageItemVO GetData()
    {
        return data;
    }

    public DeckItemVO GetInnerData()
    {
        return data == null ? null : data.data;
    }

    public void SetPageIndex(int index)
    {
        pageIndex = index;
    }

    public int GetPageIndex()
    {
        return pageIndex;
    }

    public void setEnablePartySymbol(bool bEnable)
    {
        showPartySymbol = bEnable;
        // Shown only when enabled and the card reports IsParted; an empty slot never shows it.
        partySymbol.SetActive(bEnable && GetInnerData() != null && GetInnerData().IsParted);
    }

    /// <summary>
    /// Each call adds the handlers again, so calling it twice would fire them twice.
    /// </summary>
    public void initClickEventListener()
    {
        singleClickHandler += OnItemClick;
        draggingHandler += OnItemDragging;
        dragOverHandler += OnItemDragOver;
    }

    void OnCheckboxChange(bool state)
    {
        // With a handler, any answer other than MARK puts the checkbox back to its former state
        // under the syncing guard, then acts on the answer. With no handler the tap is accepted as
        // is.
        if (syncing) return;
        if (Page.markCardHandler != null)
        {
            PageEventHandlerResult result = Page.markCardHandler(this, state);
            if (result.errorId != PageEventHandlerResultId.MARK)
            {
                IsMarked = !state;
                Act(result);
                return;
            }
        }
        Mark(state, true);
    }

    void OnItemClick(object sender, SimpleEventArgs args)
    {
        if (Page.clickHandler != null) Act(Page.clickHandler(this));
    }

    /// <summary>
    /// The first dragging event fixes the axis: horizontal only if the page allows X drags and |x|
    /// &gt; |y|. dragStartY is chosen so that panel y = dragStartY + offset. For example, panel 600
    /// with first offset y 25 gives 575, and a later offset of 125 gives 700 before clamping.
    /// </summary>
    void OnItemDragging(object sender, SimpleEventArgs args)
    {
        Vector2 offset = (Vector2)args.data;
        if (!dragStarted)
        {
            dragStarted = true;
            dragX = Page.CanDragX() && Mathf.Abs(offset.x) > Mathf.Abs(offset.y);
            dragStartY = Page.parentScrollPanel.localPosition.y - offset.y;
            if (dragX && Page.dragStartHandler != null) Act(Page.dragStartHandler(this));
        }
        if (!dragX && Page.canDragY)
        {
            Vector3 pos = Page.parentScrollPanel.localPosition;
            pos.y = Mathf.Clamp(dragStartY + offset.y, minLocalPosY, maxLocalPosY);
            Page.parentScrollPanel.localPosition = pos;
        }
    }

    /// <summary>
    /// Clears the axis choice for the next drag. A horizontal drag asks dropHandler; a vertical
    /// drag snaps to the nearest page.
    /// </summary>
    void OnItemDragOver(object sender, SimpleEventArgs args)
    {
        dragStarted = false;
        if (dragX)
        {
            if (Page.dropHandler != null) Act(Page.dropHandler(this));
        }
        else if (Page.canDragY)
        {
            Page.AdjustPage();
        }
    }

    /// <summary>
    /// For MARK, null arguments mean mark; otherwise the bool inside decides. ERROR expects an
    /// ECardPageErrorType in its arguments. Any other id does nothing.
    /// </summary>
    private void Act(PageEventHandlerResult result)
    {
        switch (result.errorId)
        {
            case PageEventHandlerResultId.MARK:
                Mark(result.arguments == null || (bool)result.arguments.data, true);
                break;
            case PageEventHandlerResultId.SHOWINFO:
                ApplicationFacade.Instance.SendNotification("showCardBrowser", GetInnerData());
                break;
            case PageEventHandlerResultId.ERROR:
                string text = UICardPage.GetErrorStr((ECardPageErrorType)result.arguments.data);
                ApplicationFacade.Instance.SendNotification("showConfirmation", new ConfirmationVO(text, string.Empty, ConfirmationVO.BUTTON_OK));
                break;
        }
    }
}
