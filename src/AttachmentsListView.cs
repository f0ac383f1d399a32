/*
 * Shows any number of attachments with a fixed pool of at most six AttachmentItemView rows,
 * stacked downward ITEM_HEIGHT apart. SetContent must run first: it keeps the data, builds the
 * pool, and hooks up drag snapping and the receive-all button. Each frame Update turns the clip
 * panel's y offset into the range of data indices in view. It hides rows that scrolled out and
 * reuses hidden rows for indices that scrolled in, binding them to new data. ItemsViewList is kept
 * in on-screen order, and LastVisibleIdxOfList points at the bottom shown row within it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AttachmentsListView : MonoBehaviour
{
    /// <summary>
    /// Also the snap step in LimitInClipPanel and the spacing between rows in AddItem2.
    /// </summary>
    private const int ITEM_HEIGHT = 112;     // the height of attachment item
	
    public UIPanel ClipPanel;
    
    public UITable ItemsRoot;               // for performance reasons, obtain it from the clip panel object.
                                            // do not use "GetComponentInChildren<UITable>()" because it may spend too much time,
                                            // which may even cause some troubles when pager switched.
	
    public GameObject ItemPrefab;
    
    public UIImageButton ReceiveAllTrigger;

    /// <summary>
    /// Parent of the pooled rows made by AddItem2. ItemsRoot serves UpdateActiveItems and AddItem
    /// instead.
    /// </summary>
    public GameObject ItemsRootObj;

    // the data backup
    private AttachmentsVO BackupData;

    // the number of items we have
    private int ItemsDataNumber;

    // index of item in data
    private int CurrentTopVisibleItemIndexOfData = 0;
    /// <summary>
    /// Inclusive indices into BackupData.Attachments of the first and last rows being shown.
    /// </summary>
    private int CurrentBottomVisibleItemIndexOfData = 0;

    /// <summary>
    /// Position in ItemsViewList of the row that shows CurrentBottomVisibleItemIndexOfData.
    /// </summary>
    private int LastVisibleIdxOfList = 0;

    // the list that holds fixed number items
    private List<AttachmentItemView> ItemsViewList = new List<AttachmentItemView>();

    /// <summary>
    /// Height of the clip window, read from clipRange.w in SetContent. It turns a top y into a
    /// bottom y.
    /// </summary>
    private float ClipHeight;
    
    private void Start()
    {
    }

    private void OnPanelDragFinished()
    {
        LimitInClipPanel();
    }
    
    /// <summary>
    /// call this to update active items in every frame
    /// </summary>
    private void Update()
    {
        // Returns at once until SetContent has supplied data with at least one attachment.
        UpdateActiveItems2();
    }

    /// <summary>
    /// content contains all info needed to create attachment list. this must be called first.
    /// </summary>
    public void SetContent(AttachmentsVO content)
    {
        BackupData = content;

        // limit the move of panel
        UIDraggablePanel draggable = ClipPanel.gameObject.GetComponent<UIDraggablePanel>();
        // Assigned rather than added, so calling SetContent again replaces the snap callback.
        draggable.onDragFinished = OnPanelDragFinished;

        // get the height of clip panel for widget-triggering by scroll-view
        ClipHeight = ClipPanel.clipRange.w;

        // set the button
        UIEventListener.Get(ReceiveAllTrigger.gameObject).onClick = OnReceiveAllClicked;

        int len = content.Attachments.Length;
        ItemsDataNumber = len;
        // For 10 attachments, ItemsDataNumber is 10 and six rows are made, for indices 0 to 5.
        len = Mathf.Min(len, 6);
        for (int i=0; i<len; ++i) {
            AddItem2(content.Attachments[i]);
        }
        CurrentTopVisibleItemIndexOfData = 0;
        // With no attachments, the bottom index stays 0, Update returns early because
        // ItemsDataNumber is 0, and receive-all is disabled below.
        CurrentBottomVisibleItemIndexOfData = Mathf.Max(len - 1, 0);
        LastVisibleIdxOfList = CurrentBottomVisibleItemIndexOfData;

        if (len == 0) {
            ReceiveAllTrigger.isEnabled = false;
        }
    }

    /// <summary>
    /// just like the name
    /// </summary>
    private void LimitInClipPanel()
    {
        // keep the top fully-visible item at the top of the ClipPanel
        Vector3 position = ClipPanel.gameObject.transform.localPosition;
        float y = position.y;
        // the top and bottom fully visible item index
        int top = 0;
        int bottom = 0;
        // For example, with y = 250 and ClipHeight = 448, top is 250/112 = 2 and bottom is 698/112
        // = 6.
        CalcVisibleItemIndex(y, out top, out bottom);
        float moveY;
        // The cast truncates toward zero, so top goes negative only when y is -112 or lower. The
        // list is then sent back to 0.
        if (top < 0) {
            // over the top
            moveY = 0;
        } else if (bottom >= ItemsDataNumber) {
            // over the bottom
            int visibleNum = ItemsDataNumber-(bottom-top);
            // For 10 items with top 7 and bottom 11, visibleNum is 10 - 4 = 6 and the panel goes
            // to y = 672.
            if (visibleNum < 0) {
                // can not be here, just want to trick the bug
                moveY = 0;
            } else {
                moveY = visibleNum * ITEM_HEIGHT;
            }
        } else {
            // Rounds y down to a whole row: 250 becomes 224. A y between -112 and 0 truncates to
            // 0.
            moveY = ((int)(y/ITEM_HEIGHT)) * ITEM_HEIGHT;
        }
        UIDraggablePanel panel = ClipPanel.gameObject.GetComponent<UIDraggablePanel>();
        // The spring is stopped first so it does not pull against the move. The move is relative,
        // so the difference from the current y makes the panel land on moveY.
        panel.DisableSpring();
        panel.MoveRelative(new Vector3(0, moveY-position.y, 0));
    }

    /// <summary>
    /// get the index of the top and the bottom fully visible items
    /// </summary>
    private void CalcVisibleItemIndex(float y, out int topIdx, out int botIdx)
    {
        topIdx = botIdx = 0;
        // Adds the clip height to the top y to get the bottom edge. Both edges are turned into row
        // indices by integer division.
        float y2 = y + ClipHeight;
        topIdx = (int)(y/ITEM_HEIGHT);
        botIdx = (int)(y2/ITEM_HEIGHT);
    }
    
    /// <summary>
    /// get content (even inactive ones)
    /// </summary>
    private AttachmentItemView GetInvisibleItem()
    {
        // Returns the first inactive row in list order, or null when every pooled row is active.
        for (int i=0; i<ItemsViewList.Count; i++) {
            if (!ItemsViewList[i].gameObject.activeInHierarchy) {
                return ItemsViewList[i];
            } else {
                continue;
            }
        }
        return null;
    }

    private void UpdateActiveItems2()
    {
        if (BackupData == null || ItemsDataNumber == 0 || ItemsViewList.Count == 0) return;

        Vector3 parentPos = ClipPanel.transform.localPosition;
        float top = parentPos.y;
        
        // get the corresponding data item index
        int topIdx = 0;
        int botIdx = 0;
        CalcVisibleItemIndex(top, out topIdx, out botIdx);

        int dataVlsLen = ItemsDataNumber;
        {
            // Both indices are clamped into 0..ItemsDataNumber-1. For 10 items, a botIdx of 12
            // becomes 9.
            if (topIdx < 0) {
                topIdx = 0;
            } else if (topIdx >= dataVlsLen) {
                topIdx = dataVlsLen - 1;
            }
            if (botIdx >= dataVlsLen) {
                botIdx = dataVlsLen - 1;
            } else if (botIdx < 0) {
                botIdx = 0;
            }
        }
        // invisible ones:
        while (topIdx > CurrentTopVisibleItemIndexOfData) {
            AttachmentItemView tmpAgv = ItemsViewList[0];
            tmpAgv.SetActive(false);
            tmpAgv.gameObject.SetActive(false);
            
            int tmpIdx = ItemsViewList.IndexOf(tmpAgv);
            ItemsViewList.Add(tmpAgv);
            ItemsViewList.RemoveAt(tmpIdx);

            // Removing the front entry shifts the bottom row's list position down by one.
            LastVisibleIdxOfList--;
            CurrentTopVisibleItemIndexOfData++;
        }
        // Rows that left the bottom are hidden where they stand, so the list order stays the same.
        while (botIdx < CurrentBottomVisibleItemIndexOfData) {
            AttachmentItemView tmpAgv = ItemsViewList[LastVisibleIdxOfList];
            tmpAgv.SetActive(false);
            tmpAgv.gameObject.SetActive(false);

            LastVisibleIdxOfList--;
            CurrentBottomVisibleItemIndexOfData--;
        }

        // visible ones:
        Vector3 tmpPos = ItemsViewList[0].transform.localPosition;
        while (topIdx < CurrentTopVisibleItemIndexOfData) {
            // With no hidden row free, the loop stops, and the rest of the range is filled on a
            // later frame once rows are freed.
            AttachmentItemView tmpAgv = GetInvisibleItem();
            if (tmpAgv == null) {
                break;
            }
            CurrentTopVisibleItemIndexOfData--;
            tmpAgv.gameObject.SetActive(true);
            AttachmentData tmpData = BackupData.Attachments[CurrentTopVisibleItemIndexOfData];
            tmpAgv.SetContent(tmpData);
            tmpPos.y += ITEM_HEIGHT;
            tmpAgv.transform.localPosition = tmpPos;

            // Insert at 0 shifts the old entry one place right, which is why tmpIdx + 1 is
            // removed.
            int tmpIdx = ItemsViewList.IndexOf(tmpAgv);
            ItemsViewList.Insert(0, tmpAgv);
            ItemsViewList.RemoveAt(tmpIdx + 1);

            LastVisibleIdxOfList++;
        }
        
        // Keeps the bottom position inside the pool before it is used as a list index.
        if (LastVisibleIdxOfList < 0) {
            LastVisibleIdxOfList = 0;
        } else if (LastVisibleIdxOfList >= ItemsViewList.Count) {
            LastVisibleIdxOfList = ItemsViewList.Count - 1;
        }

        // New bottom rows go ITEM_HEIGHT below the current bottom row, one after another.
        tmpPos = ItemsViewList[LastVisibleIdxOfList].transform.localPosition;
        while (botIdx > CurrentBottomVisibleItemIndexOfData) {
            AttachmentItemView bottomInvItem = GetInvisibleItem();
            if (bottomInvItem == null) {
                break;
            }
            CurrentBottomVisibleItemIndexOfData++;
            bottomInvItem.gameObject.SetActive(true);
            AttachmentData tmpData = BackupData.Attachments[CurrentBottomVisibleItemIndexOfData];
            bottomInvItem.SetContent(tmpData);
            tmpPos.y -= ITEM_HEIGHT;
            bottomInvItem.transform.localPosition = tmpPos;

            // The bottom list position moves forward by one, which matches GetInvisibleItem taking
            // the first hidden row after the visible block.
            LastVisibleIdxOfList++;
        }
    }

    /// <summary>
    /// Toggles existing children of ItemsRoot, one per data index, instead of recycling a pool. It
    /// therefore expects a child for every item.
    /// </summary>
    private void UpdateActiveItems()
    {
        Vector3 parentPos = ClipPanel.transform.localPosition;
        float top = parentPos.y;
        
        // get the corresponding data item index
        int topIdx = 0, botIdx = 0;
        CalcVisibleItemIndex(top, out topIdx, out botIdx);
        
        // get the child list
        bool hide = ItemsRoot.hideInactive;
        // hideInactive is cleared for a moment so the child list includes inactive rows, and then
        // it is restored.
        ItemsRoot.hideInactive = false;
        List<Transform> children = ItemsRoot.children;
        ItemsRoot.hideInactive = hide;
        int len = children.Count;
        if (len <= 0) return;
        
        if (topIdx < 0) {
            topIdx = 0;
        }
        if (botIdx >= len) {
            botIdx = len - 1;
        }
        
        // invisible ones:
        while (topIdx > CurrentTopVisibleItemIndexOfData) {
            children[CurrentTopVisibleItemIndexOfData].gameObject.SetActive(false);
            AttachmentItemView agv = children[CurrentTopVisibleItemIndexOfData].GetComponent<AttachmentItemView>();
            if (agv != null) {
                agv.SetActive(false);
            }
            CurrentTopVisibleItemIndexOfData++;
        }
        while (botIdx < CurrentBottomVisibleItemIndexOfData) {
            children[CurrentBottomVisibleItemIndexOfData].gameObject.SetActive(false);
            AttachmentItemView agv = children[CurrentBottomVisibleItemIndexOfData].GetComponent<AttachmentItemView>();
            if (agv != null) {
                agv.SetActive(false);
            }
            CurrentBottomVisibleItemIndexOfData--;
        }
        
        // visible ones:
        while (topIdx < CurrentTopVisibleItemIndexOfData) {
            CurrentTopVisibleItemIndexOfData--;
            children[CurrentTopVisibleItemIndexOfData].gameObject.SetActive(true);
            AttachmentItemView agv = children[CurrentTopVisibleItemIndexOfData].GetComponent<AttachmentItemView>();
            if (agv != null) {
                agv.SetActive(true);
            }
        }
        while (botIdx > CurrentBottomVisibleItemIndexOfData) {
            CurrentBottomVisibleItemIndexOfData++;
            children[CurrentBottomVisibleItemIndexOfData].gameObject.SetActive(true);
            AttachmentItemView agv = children[CurrentBottomVisibleItemIndexOfData].GetComponent<AttachmentItemView>();
            if (agv != null) {
                agv.SetActive(true);
            }
        }
    }
    
    /// <summary>
    /// Places the row at the table origin under ItemsRoot. It is not added to ItemsViewList.
    /// </summary>
    private void AddItem(AttachmentData data)
    {
		GameObject child = UnityEngine.Object.Instantiate(ItemPrefab) as GameObject;
		child.transform.parent = ItemsRoot.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localScale = Vector3.one;
        AttachmentItemView agv = child.GetComponent<AttachmentItemView>();
        agv.SetContent(data);

        // adding items is disabled in update time
    }

    private void AddItem2(AttachmentData data)
    {
		GameObject child = UnityEngine.Object.Instantiate(ItemPrefab) as GameObject;
		child.transform.parent = ItemsRootObj.transform;
        // The first row sits at the origin, and each later one ITEM_HEIGHT below the last: the
        // third row is at y = -224.
        if (ItemsViewList.Count == 0) {
            child.transform.localPosition = Vector3.zero;
        } else {
            child.transform.localPosition = new Vector3(0, ItemsViewList[ItemsViewList.Count-1].transform.localPosition.y - ITEM_HEIGHT, 0);
        }
		child.transform.localScale = Vector3.one;
        AttachmentItemView agv = child.GetComponent<AttachmentItemView>();
        agv.SetContent(data);

        ItemsViewList.Add(agv);

        // adding items is disabled in update time
    }

    private void OnReceiveAllClicked(GameObject obj)
    {
        // The proxy does the request. The rows change only when OnReceiveAllReply is called.
        InboxProxy proxy = ApplicationFacade.Instance.RetrieveProxy("InboxProxy") as InboxProxy;
        proxy.ReceiveAllAttachments();
    }
    
    public void OnReceiveAllReply()
    {
        // set
        foreach (AttachmentItemView ai in ItemsViewList) {
            // Marks the pooled rows on screen.
            ai.SetReceived();
        }
        // Also marks every data entry, so rows bound later from BackupData show as received too.
        for (int i=0; i<BackupData.Attachments.Length; ++i) {
            BackupData.Attachments[i].bReceived = true;
        }
        ReceiveAllTrigger.isEnabled = false;
    }
}
