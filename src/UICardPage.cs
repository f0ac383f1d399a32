/*
 * Shows a list of card view-models as a vertically scrolling grid of `coloumn` × `row` cells per
 * page, with one page-indicator icon per page and placeholder cells filling out the last page.
 * Entry points such as SetPageContents, ReSort, AddItem and DeleteItem all run the same rebuild
 * chain in the same order: sort, lay out the item objects, count the pages, rebuild the icons,
 * fill placeholders, then set curPage. Setting curPage tweens the scroll panel and fills only the
 * current page and its neighbours with content. Item objects and placeholders are recycled through
 * queues. Click, drag, drop and mark callbacks are held here and called by each UICardPageItem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UICardPage : MonoBehaviour
{
    /// <summary>
    /// Each handler's returned PageEventHandlerResult is acted on by UICardPageItem.Act: it can
    /// mark the card, show card info or show an error. MarkCardNotification returns nothing and
    /// only fires when an item marked itself.
    /// </summary>
    public delegate PageEventHandlerResult ClickHandler(UICardPageItem item);
    public delegate PageEventHandlerResult DragStartHandler(UICardPageItem item);
    public delegate PageEventHandlerResult DropHandler(UICardPageItem item);
    public delegate PageEventHandlerResult MarkCardHandler(UICardPageItem item, bool isMarked);
    public delegate void MarkCardNotification(UICardPageItem item, bool isMarked);

    //per page column number
    public int coloumn;

    //space between the items
    public int space;

    //per page row number
    public int row;

    /// <summary>
    /// Read only by SortItems: when true, the composite sort order is reversed, putting the highest
    /// key first.
    /// </summary>
    public bool descSort = true;
    public bool isShowPartySymbol = true;

    /// <summary>
    /// When true, OnEnable rebuilds a non-empty page and reapplies the last ReSort order.
    /// </summary>
    public bool needResortOnEnable = true;

   

    //the prefab of the page Item
    public UICardPageItem pageItemPrefab;

    /// <summary>
    /// the item's data is not equal null, it showing as a card item,
    /// when the item's data is null, it can use as a place holder.
    /// </summary>
    public UICardPageItem pageItemShaderPrefab;
    
    //the panel that all the items contains in.
    public Transform parentScrollPanel;

    /// <summary>
    /// Also read for items built later: SetPageContentDatas applies it to every item on each
    /// rebuild.
    /// </summary>
    public bool isShowMarkButton;

    //the page item's container.
    private List<UICardPageItem> pageItems;
    //the itemVO's container.
    private List<UICardPageItemVO> itemsVO;
    //cache Item for the reusable.
    private Queue<UICardPageItem> cacheItems;

    /// <summary>
    /// Placeholder cells that follow the last real card; they are kept apart from pageItems and
    /// recycled through their own queue.
    /// </summary>
    private List<UICardPageItem> pageItemShaders;
    private Queue<UICardPageItem> cacheItemShaders;

    //the current item the player had focused on. means the player clicked, or drag on the item. it will effect the user's data.
    public UICardPageItemVO currentFocusPageItem;
    
    //show each page's item width and height. 
    private int minPageNum = 1;
    /// <summary>
    /// Backing field for curPage, which is 1-based and kept in [minPageNum, maxPageNum] by the
    /// property setter.
    /// </summary>
    private int currentPage;
    private float itemWidth;
    private float itemHeight;
    //the width and height of the page.
    private float pageWidth;
    private float pageHeight;

    //all the page's number.
    private int maxPageNum;

    /// <summary>
    /// Vertical scroll limits for the panel, half an item beyond the first and last page;
    /// SetPageInfo copies them into UICardPageItem's static clamp bounds.
    /// </summary>
    private float minPagePos;
    private float maxPagePos;
    private Vector3 curPageOldPos;

    //record each page's posY.
    private Dictionary<int, float> pagePosList;

    /// <summary>
    /// Gets the error string.
    /// </summary>
    /// <returns>The error string.</returns>
    /// <param name="errkey">Errkey.</param>
    public static string GetErrorStr(ECardPageErrorType errkey)
    {
        // Maps an error type to its localized text through DataStr; any other value gives an empty
        // string.
        switch (errkey)
        {
            case ECardPageErrorType.CARD_FULL:
                return DataStr.getString("deck.editTip.full");
            case ECardPageErrorType.CARD_DUPLICATED:
                return DataStr.getString("deck.editTip.duplicated");
            case ECardPageErrorType.CARD_IN_PARTY:
                return DataStr.getString("card.status.inParty");
            case ECardPageErrorType.CARD_LOCKED:
                return DataStr.getString("card.status.wasLocked");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 1-based page number. Its setter clamps the value, tweens the panel to y = pageHeight × (page
    /// − 1), then refreshes the icons and the content. For example, with pageHeight 600, page 3
    /// moves the panel to y 1200.
    /// </summary>
    private int curPage
    {
        get
        {
            return this.currentPage;
        }

        set
        {
            this.currentPage = Mathf.Clamp(value, minPageNum, maxPageNum);
            TweenPosition.Begin(parentScrollPanel.gameObject, 0.1f, new Vector3(0, pageHeight * (this.curPage - 1), 0));
            SetPageIcon();
            SetCurPageContent();
        }
    }


    void Start()
    {
        // Only subscribes when a selector is assigned; each option chosen then re-sorts the grid
        // through OnSortCards.
        if (this.sortSelector != null)
        {
            this.sortSelector.optionSlectedHandler += OnSortCards;
        }
    }

    public SortSelector sortSelector;

    public void OnSortCards(System.Object sender, SimpleEventArgs args)
    {
        SortOptionCfg opt = args.data as SortOptionCfg;
        HDebug.Log("do the fucking sorting ....\n");

        this.ReSort(opt.prop, opt.isDesc);
    }

    /// <summary>
    /// Last property and direction passed to ReSort. RecoverySort replays them after rebuilds,
    /// because SortItems would otherwise leave the grid in its own composite order.
    /// </summary>
    private string mProp1;
    private bool mDesc1;

    /// <summary>
    /// Does nothing until ReSort has run at least once, because mProp1 is empty until then.
    /// </summary>
    public void RecoverySort()
    {
        if (string.IsNullOrEmpty(mProp1))
        {
            return;
        }
        this.ReSort(mProp1, mDesc1);
    }

    /// <summary>
    /// Sorts the list through SortingCard, then runs the rebuild chain without SortItems, so the
    /// chosen order is kept. Any exception is caught and dropped, and the steps after the throwing
    /// one do not run.
    /// </summary>
    public void ReSort(string prop1 = "star", bool desc1 = true)
    {
        try
        {
            mProp1 = string.IsNullOrEmpty(prop1) ? "star" : prop1;
            mDesc1 = desc1;
            SortingCard.TwiceSort2(this.itemsVO, mProp1, mDesc1);

            if (this.pageItems == null)
            {
                InitPage();
            }

            SetPageContentDatas();

            SetPageInfo();

            InitPageIconPanel();

            ShowShaderItems();

            // Sets page 1 first. If the focused card is then found, PingItem moves to that card's
            // page instead.
            curPage = 1;

            if (this.currentFocusPageItem != null)
            {
                var focusObject = PingItem(this.currentFocusPageItem.data.id);
                if (focusObject != null)
                {
                    var focusItem = focusObject.GetComponent<UICardPageItem>();
                    var checkbox = focusObject.GetComponent<UICheckbox>();
                    if (focusItem != null && checkbox != null && !checkbox.isChecked)
                    {
                        // Re-ticks the checkbox of the focused card after the rebuild; a change of
                        // checkbox state can reach the item's OnCheckboxChange.
                        checkbox.isChecked = true;
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }


    /// <summary>
    /// AddItem.
    /// </summary>
    /// <returns>The item.</returns>
    /// <param name="item">Item.</param>
    /// <param name="currentPage">CurrentPage.</param>
    public void AddItem(UICardPageItemVO item, int currentPage = 1)
    {
        // The new item does not stay at the end: SetPageContents re-sorts the whole list with
        // SortItems.
        this.itemsVO.Add(item);
        SetPageContents(itemsVO, currentPage);
    }

    /// <summary>
    /// Deletes the item.
    /// </summary>
    /// <returns>The item.</returns>
    /// <param name="item">Item.</param>
    /// <param name="currentPage">CurrentPage.</param>
    public void DeleteItem(UICardPageItemVO item, int currentPage = 1)
    {
        // Items are matched by reference. If the item is absent, nothing is rebuilt.
        if (this.itemsVO.Contains(item))
        {
            this.itemsVO.Remove(item);
            SetPageContents(itemsVO, currentPage);
        }
    }

    /// <summary>
    /// Replaces the item.
    /// </summary>
    /// <returns>The item.</returns>
    /// <param name="oldItem">Old item.</param>
    /// <param name="newItem">New item.</param>
    public void ReplaceItem(UICardPageItemVO oldItem, UICardPageItemVO newItem)
    {
        // newItem is appended even when oldItem was not in the list. The rebuild keeps the current
        // page.
        if (this.itemsVO.Contains(oldItem))
        {
            this.itemsVO.Remove(oldItem);
        }

        this.itemsVO.Add(newItem);

        SetPageContents(itemsVO, this.curPage);
    }

    /// <summary>
    /// Deletes the items list.
    /// </summary>
    /// <returns>The items list.</returns>
    /// <param name="list">List.</param>
    /// <param name="currentPage">CurrentPage.</param>
    public void DeleteItemsList(IList<UICardPageItemVO> list, int currentPage = 1)
    {
        // Removes all listed items first, so the grid is rebuilt only once.
        foreach (UICardPageItemVO item in list)
        {
            if (this.itemsVO.Contains(item))
            {
                this.itemsVO.Remove(item);
            }
        }
        SetPageContents(itemsVO, currentPage);
    }

    /// <summary>
    /// Replaces all five handlers at once; any argument left out clears that handler to null.
    /// </summary>
    public void SetHandeler(DropHandler dropEvent = null, ClickHandler clickEvent = null, DragStartHandler dragStartEvent = null, MarkCardHandler markCardEvent = null, MarkCardNotification notificationMarkEvent = null)
    {
        this.dropHandler = dropEvent;
        this.clickHandler = clickEvent;
        this.dragStartHandler = dragStartEvent;
        this.markCardHandler = markCardEvent;
        this.markCardNatification = notificationMarkEvent;
    }
    /// <summary>
    /// Sets the page contents.
    /// </summary>
    /// <param name="items">Items.</param>
    /// <param name="curpage">Curpage.</param>
    public void SetPageContents(List<UICardPageItemVO> items, int curpage = 1)
    {
        // Pages are built lazily: the first call measures the prefabs and creates the lists.
        if (this.pageItems == null)
        {
            InitPage();
        }
        // SortItems stores the passed list itself as itemsVO. Later Add and Remove calls therefore
        // change the caller's list too.
        SortItems(items);
        SetPageContentDatas();
        // For page 1 the panel snaps to the origin at once, before the setter below starts its
        // tween.
        if (curpage == 1) this.parentScrollPanel.transform.localPosition = Vector3.zero;
        SetPageInfo();

        // Must follow SetPageInfo: the icon count and the placeholder count both depend on
        // maxPageNum.
        InitPageIconPanel();

        ShowShaderItems();

        this.curPage = curpage;
    }

    /// <summary>
    /// Relative move; for example, +1 goes to the next page, and the setter clamps at the first and
    /// last page.
    /// </summary>
    public void ChangeCurPage(int param)
    {
        curPage += param;
    }

    /// <summary>
    /// Item objects go back to the cache, but placeholders, maxPageNum and the panel position are
    /// left as they are.
    /// </summary>
    public void ClearPageContent()
    {
        foreach (var component in this.pageItems)
        {
            this.cacheItems.Enqueue(component);
            component.gameObject.SetActive(false);
        }

        this.pageItems.Clear();

        this.itemsVO.Clear();

        foreach (var pageIconSprite in this.pageIconSprites)
        {
            // Each stored sprite is the "icon" child of a cloned icon object, so its parent (the
            // whole clone) is destroyed.
            UnityEngine.GameObject.DestroyImmediate(pageIconSprite.transform.parent.gameObject);
        }
        this.pageIconSprites.Clear();

        this.currentFocusPageItem = null;

    }

    public UnityEngine.Transform pageIconPanel;

    public UnityEngine.GameObject pageIconItemPrefab;

    /// <summary>
    /// Extra horizontal offset of the icon column, added after it is placed beside the page.
    /// </summary>
    public int pageIconRelativePos = 0;

    public UnityEngine.BoxCollider changePageCollider;

    /// <summary>
    /// One sprite per page; only the current page's sprite has alpha 1.
    /// </summary>
    private List<UISprite> pageIconSprites;
    private float pageIconHeight;
    private float pageIconWidth;
    public int pageIconSpace;

    /// <summary>
    /// Requires InitPage to have run: it uses the icon list, the icon sizes and pageWidth set
    /// there.
    /// </summary>
    private void InitPageIconPanel()
    {
        foreach (var iconSprite in this.pageIconSprites)
        {
            UnityEngine.GameObject.DestroyImmediate(iconSprite.transform.parent.gameObject);
        }
        this.pageIconSprites.Clear();

        // Each icon is stacked below the previous one, one icon pitch (height plus space) apart,
        // starting from the prefab's position.
        for (var i = 0; i < this.maxPageNum; i++)
        {
            var pageIcon = UnityEngine.GameObject.Instantiate(this.pageIconItemPrefab) as UnityEngine.GameObject;
            pageIcon.transform.parent = pageIconItemPrefab.transform.parent;
            pageIcon.transform.localScale = pageIconItemPrefab.transform.localScale;
            pageIcon.SetActive(true);
            //while display the items, the page icon always show ll the pageIcons.
            pageIcon.transform.localPosition = pageIconItemPrefab.transform.localPosition - new Vector3(0, (this.pageIconHeight + this.pageIconSpace) * i, 0);
            this.pageIconSprites.Add(pageIcon.transform.FindChild("icon").GetComponent<UISprite>());
        }
        //the relative pos
        Vector3 localPos = this.pageIconPanel.localPosition;
        // Puts the column just right of the page. For example, with pageWidth 440 and icon width
        // 20, x = 230 plus pageIconRelativePos.
        localPos.x = (this.pageWidth + this.pageIconWidth) / 2 + this.pageIconRelativePos;

        //never eq zero
        localPos.y = (this.pageIconHeight + this.pageIconSpace) * this.maxPageNum / 2;
        this.pageIconPanel.localPosition = localPos;

        localPos = this.changePageCollider.transform.localPosition;

        //never eq zero
        localPos.y = -(this.pageIconHeight + this.pageIconSpace) * this.maxPageNum / 2;
        this.changePageCollider.transform.localPosition = localPos;
    }

    /// <summary>
    /// Sets the page info.
    /// </summary>
    private void SetPageInfo()
    {
        // Ceiling division of the item count by the cells per page. For example, 13 items with 12
        // cells per page gives 2 pages. It relies on pageItems.Count already matching
        // itemsVO.Count, so SetPageContentDatas must run first.
        this.maxPageNum = this.pageItems.Count / (this.row * this.coloumn);
        if (this.pageItems.Count % (this.row * this.coloumn) == 0)
        {
            this.maxPageNum = this.pageItems.Count / (this.row * this.coloumn);
        }
        else
        {
            this.maxPageNum = this.pageItems.Count / (this.row * this.coloumn) + 1;
        }

        // An empty list still gets one page, so the placeholders fill a whole page and the icon
        // column is not empty.
        this.maxPageNum = Math.Max(1, this.maxPageNum);

        minPagePos = -this.itemHeight / 2;
        maxPagePos = pageHeight * (this.maxPageNum - 1) + itemHeight / 2;
        // These limits are static, so every UICardPageItem shares the bounds set by the last page
        // built.
        UICardPageItem.minLocalPosY = minPagePos;
        UICardPageItem.maxLocalPosY = maxPagePos;

        // Maps each page number to the panel y that shows it; AdjustPage reads this map.
        this.pagePosList.Clear();
        for (var i = 0; i < this.maxPageNum; i++)
        {
            this.pagePosList.Add(i + 1, i * this.pageHeight);
        }
    }

    /// <summary>
    /// Adjusts the page.
    /// 根据最近的页，进行移动。
    /// </summary>
    public void AdjustPage()
    {
        // Snaps to the page whose y is nearest the panel. For example, with pageHeight 600 and
        // panel y 950, page 2 is 350 away and page 3 is 250 away, so page 3 wins. On a tie the
        // strict < keeps the earlier page.
        var posY = this.parentScrollPanel.transform.localPosition.y;
        var minPosY = float.MaxValue;
        var curpageTemp = this.curPage;
        for (var i = 0; i < this.maxPageNum; i++)
        {
            if (Math.Abs(posY - this.pagePosList[i + 1]) < minPosY)
            {
                minPosY = Math.Abs(posY - this.pagePosList[i + 1]);
                curpageTemp = i + 1;
            }
        }

        this.curPage = curpageTemp;

    }

    /// <summary>
    /// Sets the page icon.
    /// </summary>
    private void SetPageIcon()
    {
        // Highlights by alpha only; the sprites stay active and clickable.
        if (this.pageIconSprites != null)
        {
            for (var i = 0; i < this.pageIconSprites.Count; i++)
            {
                if (i + 1 == curPage)
                {
                    this.pageIconSprites[i].alpha = 1;
                }
                else
                {
                    this.pageIconSprites[i].alpha = 0;
                }
            }
        }
    }

    /// <summary>
    /// Runs once. It creates every list and queue and measures the prefabs, then derives the page
    /// size, the clip area and the top-left cell position that all layout math uses.
    /// </summary>
    private void InitPage()
    {
        this.pageItems = new List<UICardPageItem>();
        this.itemsVO = new List<UICardPageItemVO>();
        this.pageIconSprites = new List<UISprite>();

        this.cacheItems = new Queue<UICardPageItem>();

        this.pageItemShaders = new List<UICardPageItem>();
        this.cacheItemShaders = new Queue<UICardPageItem>();
        
        this.pagePosList = new Dictionary<int, float>();

        this.itemWidth = NGUIMath.CalculateRelativeWidgetBounds(this.pageItemPrefab.transform).size.x * this.pageItemPrefab.transform.localScale.x;
        this.itemHeight = NGUIMath.CalculateRelativeWidgetBounds(this.pageItemPrefab.transform).size.y * this.pageItemPrefab.transform.localScale.y;

        //trigger the collider as it... space is shrink the trigger's table side.
        var boxCollider = this.pageItemPrefab.GetComponent<BoxCollider>();
        var size = NGUIMath.CalculateRelativeWidgetBounds(this.pageItemPrefab.transform).size;
        // The collider is 1.5 × space larger on each axis than the visible card, so touches in the
        // gaps still hit an item. Placeholders get the same size.
        size.x += this.space * 1.5f;
        size.y += this.space * 1.5f;
        size.z = 0;
        boxCollider.size = size;
        this.pageItemShaderPrefab.GetComponent<BoxCollider>().size = boxCollider.size;

        // Page size is the cell pitch times the cell count. For example, 4 columns of 100-wide
        // items with space 10 gives 440.
        this.pageWidth = this.coloumn * (this.itemWidth + this.space);
        this.pageHeight = this.row * (this.itemHeight + this.space);

        // Clips the parent panel to exactly one page centred at its origin; this is why only one
        // page shows while the scroll panel moves.
        var clipRange = this.parentScrollPanel.parent.GetComponent<UIPanel>().clipRange;
        clipRange.x = 0;
        clipRange.y = 0;
        clipRange.z = pageWidth;
        clipRange.w = pageHeight;
        this.parentScrollPanel.parent.GetComponent<UIPanel>().clipRange = clipRange;


        //set the start pos of the item
        var localPosition = this.pageItemPrefab.transform.localPosition;
        // Moves the prefab to the centre of the top-left cell. In the example above, x = −220 + 50
        // = −170. Every item and placeholder is then offset from this position.
        localPosition.x = -this.pageWidth / 2 + this.itemWidth / 2;
        localPosition.y = this.pageHeight / 2 - this.itemHeight / 2;
        this.pageItemPrefab.transform.localPosition = localPosition;


        this.pageItemPrefab.IsMarked = false;
        // The prefab stays in the scene, hidden, as both the template and the layout anchor.
        this.pageItemPrefab.gameObject.SetActive(false);



        //initial the page icon.
        this.pageIconHeight = NGUIMath.CalculateRelativeWidgetBounds(this.pageIconItemPrefab.transform).size.y * this.pageIconItemPrefab.transform.localScale.y;
        this.pageIconWidth = NGUIMath.CalculateRelativeWidgetBounds(this.pageIconItemPrefab.transform).size.x * this.pageIconItemPrefab.transform.localScale.x;
        var iconPrefab = this.pageIconItemPrefab.transform.FindChild("icon");
        boxCollider = iconPrefab.GetComponent<BoxCollider>();
        size = boxCollider.size;
        // BoxCollider size is in local units, so the on-screen icon pitch is divided by the icon's
        // scale.
        size.x = (this.pageIconWidth + this.pageIconSpace) / iconPrefab.localScale.x;
        size.y = (this.pageIconHeight + this.pageIconSpace) / iconPrefab.localScale.y;
        boxCollider.size = size;

        size = this.changePageCollider.size;
        // The change-page collider spans the full page height.
        size.y = this.pageHeight;
        this.changePageCollider.size = size;
        this.pageIconItemPrefab.SetActive(false);
    }

    /// <summary>
    /// Sets the page items' data.
    /// </summary>
    private void SetPageContentDatas()
    {
        // Slot i goes to column i % coloumn and global row i / coloumn. Rows run on across pages,
        // because pageHeight equals row × pitch. For example, with 4 × 3 cells, i = 13 is column
        // 1, row 3: the first row of page 2.
        var localPosition = this.pageItemPrefab.transform.localPosition;
        for (var i = 0; i < this.itemsVO.Count; i++)
        {
            var coloumn = i % this.coloumn;
            var row = i / this.coloumn;
            //用缓存机制

            UICardPageItem pageItem = null;

            // Reuse order: the slot already at this index, then a cached object, and only then a
            // new instance.
            if (i < this.pageItems.Count)
            {
                pageItem = this.pageItems[i];
            }
            else
            {
                //从缓存中取
                if (cacheItems.Count > 0)
                {
                    pageItem = cacheItems.Dequeue();
                }
                //新生成
                if (pageItem == null)
                {
                    pageItem = UnityEngine.GameObject.Instantiate(this.pageItemPrefab) as UICardPageItem;

                    pageItem.transform.parent = this.pageItemPrefab.transform.parent;

                    pageItem.transform.localScale = this.pageItemPrefab.transform.localScale;

                    // Listeners are wired only on creation; cached objects keep whatever they were
                    // given before.
                    if (this.enableClickAndDrag) pageItem.initClickEventListener();

                    if (this.listenerMarkHandler != null) pageItem.listenerMarkHandler = this.listenerMarkHandler;
                }
                this.pageItems.Add(pageItem);
            }
            pageItem.transform.localPosition = localPosition + new Vector3(coloumn * (this.itemWidth + this.space),
                                                                           -row * (this.itemHeight + this.space), 0);

            // Every slot is hidden here; SetCurPageContent then shows only the pages near the
            // current one.
            pageItem.gameObject.SetActive(false);
            // 1-based page of the slot; PingItem and FocusOn read it back. For example, i = 13
            // with 12 cells per page gives page 2.
            pageItem.SetPageIndex(1 + i / (this.coloumn * this.row));
            pageItem.markButton.SetActive(this.isShowMarkButton);
            pageItem.setEnablePartySymbol(this.isShowPartySymbol);

            if (pageItem.GetComponent<UIPanel>())
            {
                UnityEngine.Object.DestroyImmediate(pageItem.GetComponent<UIPanel>());
            }
        }

        //delete the left pageItems.
        for (var i = this.itemsVO.Count; i < this.pageItems.Count;)
        {
            var pageItemLeft = this.pageItems[i];
            if (pageItemLeft.GetComponent<UIPanel>())
            {
                UnityEngine.Object.DestroyImmediate(pageItemLeft.GetComponent<UIPanel>());
            }
            //设为不可用
            pageItemLeft.gameObject.SetActive(false);

            //放回缓存池

            this.cacheItems.Enqueue(pageItemLeft);

            this.pageItems.Remove(pageItemLeft);
        }
    }


    /// <summary>
    /// Sorts ascending by a single numeric key: star × 10¹⁰ + (HP + ATK) × 10⁴ + baseId × 10 +
    /// evolveLevel. For example, star 5, HP + ATK 3000, baseId 12 and evolve 2 give 50,030,000,122.
    /// Ties are broken by gid, then by id, and the result is negated when descSort is set.
    /// </summary>
    private void SortItems(List<UICardPageItemVO> items)
    {
        //graded->sub sort start--->

        //>sub sort hp+atk from high to low
        //>sub sort evolve from later to earlier
        //>sub sort  cardId from small to big
        items.Sort((UICardPageItemVO vo1, UICardPageItemVO vo2) =>
        {
            DeckItemVO item1 = vo1.data;
            DeckItemVO item2 = vo2.data;

            double stateValue1 = (item1.star) * Math.Pow(10, 10) + (item1.HP + item1.ATK) * Math.Pow(10, 4) + item1.baseId * 10 + item1.evolveLevel;
            double stateValue2 = (item2.star) * Math.Pow(10, 10) + (item2.HP + item2.ATK) * Math.Pow(10, 4) + item2.baseId * 10 + item2.evolveLevel;
            int v = stateValue1.CompareTo(stateValue2);
            if (v == 0)
            {
                v = item1.gid.CompareTo(item2.gid);
            }

            if (v == 0)
            {
                v = item1.id.CompareTo(item2.id);
            }

            if (this.descSort == false)
            {
                return v;
            }
            else
            {
                return -v;
            }
        });

        // The sorted list becomes the page's list by reference, not as a copy.
        this.itemsVO = items;
    }

    /// <summary>
    /// Fills the cells after the last card up to the end of the last page with placeholders. For
    /// example, 13 cards on 2 pages of 12 leaves cells 13–23, which are placeholders 0–10.
    /// </summary>
    private void ShowShaderItems()
    {
        var localPosition = this.pageItemPrefab.transform.localPosition;
        var itemMax = this.maxPageNum * this.row * this.coloumn;
        for (var i = this.itemsVO.Count; i < itemMax; i++)
        {
            var coloumn = i % this.coloumn;
            var row = i / this.coloumn;

            UICardPageItem pageItem = null;

            // Placeholder index is the cell index minus the card count, so placeholder 0 is always
            // the first empty cell; FindSlotObject relies on this.
            if (i - this.itemsVO.Count < this.pageItemShaders.Count)
            {
                pageItem = this.pageItemShaders[i - this.itemsVO.Count];
            }
            else
            {
                //从缓存中取
                if (cacheItemShaders.Count > 0)
                {
                    pageItem = cacheItemShaders.Dequeue();
                }
                //新生成
                if (pageItem == null)
                {
                    pageItem = UnityEngine.GameObject.Instantiate(this.pageItemShaderPrefab) as UICardPageItem;

                    pageItem.transform.parent = this.pageItemShaderPrefab.transform.parent;

                    pageItem.transform.localScale = this.pageItemShaderPrefab.transform.localScale;
                }
                this.pageItemShaders.Add(pageItem);
            }
            pageItem.transform.localPosition = localPosition + new Vector3(coloumn * (this.itemWidth + this.space),
                                                                           -row * (this.itemHeight + this.space), 0);

            // Unlike cards, placeholders are always active, not limited to the pages near the
            // current one.
            pageItem.gameObject.SetActive(true);

        }

        //delete the left pageItems.
        var limit = itemMax - this.itemsVO.Count;
        // i stays fixed while Remove shifts the list, trimming placeholders beyond the needed
        // count.
        for (var i = limit; i < this.pageItemShaders.Count;)
        {
            var pageItemLeft = this.pageItemShaders[i];
            //设为不可用
            pageItemLeft.gameObject.SetActive(false);

            //放回缓存池

            this.cacheItemShaders.Enqueue(pageItemLeft);

            this.pageItemShaders.Remove(pageItemLeft);
        }
    }

    /// <summary>
    /// Sets the curpage content.只显示当前页和相邻页的内容
    /// </summary>
    private void SetCurPageContent()
    {
        // Fills the current page and one page on each side. For example, with 12 cells, curPage 3
        // and 5 pages, pages 2–4 give indices 12–47, capped at the item count. It indexes itemsVO
        // by slot, so both lists must be the same length.
        if (this.pageItems != null)
        {
            //curpage>=this.curpage -  1 
            //curpage<=this.curpage +  1;
            //this.minPageNum <= down && down <= this.maxPageNum;

            var maxPage = Math.Min(this.curPage + 1, this.maxPageNum);
            var minPage = Math.Max(this.curPage - 1, this.minPageNum);

            var maxIndex = Math.Min(maxPage * this.coloumn * this.row, this.pageItems.Count);
            var minIndex = Math.Max(0, (minPage - 1) * this.coloumn * this.row);
            for (var i = 0; i < this.pageItems.Count; i++)
            {
                if (i >= minIndex && i < maxIndex)
                {
                    this.pageItems[i].gameObject.SetActive(true);
                    this.pageItems[i].SetContent(this.itemsVO[i], true);
                }
                else
                {
                    this.pageItems[i].gameObject.SetActive(false);
                    // Hidden slots still get their view-model and mark state, so marked-card
                    // queries cover every card; only the card rendering is skipped.
                    this.pageItems[i].SetContent(this.itemsVO[i], false);
                }
            }
        }
    }

    /// <summary>
    /// A hit on an icon jumps to that icon's page. Any other hit compares the world y of the touch:
    /// below 0 goes to the next page, otherwise to the previous one, and the setter clamps both.
    /// </summary>
    private void HandleChangePage(UnityEngine.GameObject objectIcon)
    {
        for (var i = 0; i < this.pageIconSprites.Count; i++)
        {
            if (this.pageIconSprites[i].gameObject == objectIcon)
            {
                this.curPage = i + 1;
                return;
            }
        }

        var y = UICamera.lastHit.point.y;
        if (y < 0)
        {
            this.curPage++;
            return;
        }
        else
        {
            this.curPage--;
            return;
        }
    }

    /// <summary>
    /// The flag is stored, so slots built later follow it too.
    /// </summary>
    public void SetMarkButtonsActive(bool bActive)
    {
        this.isShowMarkButton = bActive;

        if (this.pageItems == null)
            return;

        foreach (var pageItem in this.pageItems)
        {
            pageItem.markButton.SetActive(bActive);
        }
    }

    public void SetPartySymbolActive(bool bActive)
    {
        this.isShowPartySymbol = bActive;

        if (this.pageItems == null)
            return;

        foreach (var pageItem in this.pageItems)
        {
            pageItem.setEnablePartySymbol(bActive);
        }
    }

    public void CancelItemsMarked()
    {
        if (this.pageItems != null)
        {
            foreach (var pageItem in this.pageItems)
            {
                pageItem.IsMarked = false;
            }
        }
    }

    /// <summary>
    /// Matches the card by reference and unmarks only the first marked slot holding it.
    /// bTriggeredByItself decides whether markCardNatification fires.
    /// </summary>
    public void CancelItemMarked(DeckItemVO item, bool bTriggeredByItself)
    {
        if (this.pageItems != null)
        {
            foreach (var pageItem in this.pageItems)
            {
                if (pageItem.GetInnerData() == item && pageItem.IsMarked)
                {
                    pageItem.Mark(false, bTriggeredByItself);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sets the current page.
    /// </summary>
    /// <param name="currentPage">Current page.</param>
    public void SetCurPage(int currentPage)
    {
        curPage = currentPage;
    }

    /// <summary>
    /// Gets the current page.
    /// </summary>
    /// <returns>The current page.</returns>
    public int GetCurPage()
    {
        return curPage;
    }

    /// <summary>
    /// page width.
    /// </summary>
    public float PageWidth()
    {
        return this.pageWidth;
    }

    /// <summary>
    /// can drag x.
    /// </summary>

    private bool canDragX = true;

    public bool canDragY = true;

    /// <summary>
    /// Determines whether this instance can drag X.
    /// </summary>
    public bool CanDragX()
    {
        return this.canDragX;
    }

    /// <summary>
    /// Sets if can drag x.
    /// </summary>
    /// <param name="dragX">If set to <c>true</c> drag x.</param>
    public void SetCanDragX(bool dragX)
    {
        this.canDragX = dragX;
    }

    /// <summary>
    /// Reuses the caller's list: it is created if null, then cleared, so it holds only this call's
    /// gids.
    /// </summary>
    public void GetMarkedCardsGID(ref List<Int32> cardId)
    {
        if (cardId == null)
        {
            cardId = new List<Int32>();
        }

        cardId.Clear();

        foreach (var item in pageItems)
        {
            if (item.IsMarked)
            {
                cardId.Add(item.GetInnerData().gid);
            }
        }
    }

    public void GetMarkedCards(ref List<DeckItemVO> cards)
    {
        if (cards == null)
        {
            cards = new List<DeckItemVO>();
        }

        cards.Clear();

        foreach (var item in pageItems)
        {
            if (item.IsMarked)
            {
                cards.Add(item.GetInnerData());
            }
        }
    }

    /// <summary>
    /// Returns the first marked card in slot order, which is the sort order, or null.
    /// </summary>
    public DeckItemVO GetAMarkedCard()
    {
        foreach (var item in pageItems)
        {
            if (item.IsMarked)
            {
                return item.GetInnerData();
            }
        }
        return null;
    }

    /// <summary>
    /// Removes the marked view-models by reference, rebuilds at page 1, then reapplies the last
    /// ReSort order.
    /// </summary>
    public void RemoveMarkedCards()
    {
        foreach (var item in pageItems)
        {
            if (item.IsMarked)
            {
                itemsVO.Remove(item.GetData());
            }
        }
        this.SetPageContents(itemsVO, 1);
        this.RecoverySort();
    }

    /// <summary>
    /// returns the number of the marked cards.
    /// </summary>
    public int GetMarkedCardsNum()
    {
        var count = 0;
        foreach (var item in pageItems)
        {
            if (item.IsMarked)
            {
                count++;
            }
        }
        return count;
    }


    /// <summary>
    /// Rebuilds on the page it had. RecoverySort then resets to page 1 if a ReSort order was
    /// stored.
    /// </summary>
    void OnEnable()
    {
        if (itemsVO != null && itemsVO.Count > 0 && needResortOnEnable)
        {
            SetPageContents(itemsVO, curPage);
            RecoverySort();
        }
    }

    /// <summary>
    /// Finds the card among all items, turns to its page and returns its object.
    /// </summary>
    /// <param name="cardID"></param>
    public UnityEngine.GameObject PintItemFromAll(int cardID)
    {
        // Finds the card's list index, then turns to its page, so that page's slots have content
        // before PingItem searches them. For example, index 25 with 12 cells per page is page 3.
        if (itemsVO == null || itemsVO.Count <= 0)
            return null;
        for (int i = 0; i < itemsVO.Count; ++i)
        {
            if (itemsVO[i] != null && itemsVO[i].data != null && itemsVO[i].data.id == cardID)
            {
                this.curPage = i / (this.coloumn * this.row) + 1;
                return this.PingItem(cardID);
            }
        }
        return null;
    }

    /// <summary>
    /// Matches on the card's id across all slots, moves to the first match's page and returns its
    /// object; it returns null if nothing matches.
    /// </summary>
    public UnityEngine.GameObject PingItem(int cardID)
    {
        if (pageItems == null)
            return null;

        foreach (var item in this.pageItems)
        {
            if (item != null)
            {
                DeckItemVO innerItem = item.GetInnerData();
                if (innerItem != null && innerItem.id == cardID)
                {
                    this.curPage = item.GetPageIndex();
                    return item.gameObject;
                }
            }

        }
        return null;
    }

    /// <summary>
    /// Matches by gid. If no slot holds the card, it falls back to page 1.
    /// </summary>
    public void FocusOn(UICardPageItem item)
    {
        int gid = item.GetInnerData().gid;
        foreach (var iter in this.pageItems)
        {
            //find out
            if (iter.GetInnerData().gid == gid)
            {
                this.curPage = iter.GetPageIndex();
                return;
            }
        }

        this.curPage = 1;
    }

    /// <summary>
    /// find the empty card slot at the index.
    /// </summary>
    public UnityEngine.GameObject FindSlotObject(int index)
    {
        // index 0 is the first empty cell after the last card. An index past the placeholders
        // gives null.
        if (pageItemShaders != null && pageItemShaders.Count > 0)
        {
            if (index < pageItemShaders.Count)
            {
                UICardPageItem cardSlot = pageItemShaders[index];
                return cardSlot.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first slot in sort order.
    /// </summary>
    public UnityEngine.GameObject PingFirstItem()
    {
        if (pageItems == null || pageItems.Count == 0)
            return null;

        if (pageItems[0] != null)
        {
            return pageItems[0].gameObject;
        }

        return null;
    }

    /// <summary>
    /// All handlers are read by each UICardPageItem through its parent page, not passed to the
    /// items.
    /// </summary>
    public DropHandler dropHandler;

    public ClickHandler clickHandler;
    public DragStartHandler dragStartHandler;

    public MarkCardHandler markCardHandler;
    public MarkCardNotification markCardNatification;

    /// <summary>
    /// Checked only when a slot is instantiated; it decides whether that slot reports clicks and
    /// drags.
    /// </summary>
    public bool enableClickAndDrag = false;

    /// <summary>
    /// 标识卡牌按钮的事件处理句柄。
    /// </summary>
    public System.Action<UICardPageItemVO, UICheckbox> listenerMarkHandler;

}
