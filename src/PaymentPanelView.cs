/*
 * Builds and drives the payment screen: a scrollable table of package rows, a side panel for the
 * selected package with an optional bonus card, a grid of reward items and an optional VIP
 * progress bar. SetContent rebuilds the rows from a payout response and selects the focused
 * package or the first one. Each selection goes through OnItemClick and the ActiveItem setter,
 * which refresh the side panel, rewards and layout. Buttons report to actionHandler, which the
 * mediator sets, so buying, closing and detail requests are handled outside this class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrivetorUtilities;
using PrivetorLab.Core;
using PrivetorLab.KPay;
using System;

public class PaymentPanelView : MonoBehaviour
{
    public PaymentItem itemPrefab;

    public ItemObj itemObjPrefab;

    public UILabel lb_userGems;

    public UILabel lb_titleFree;

    public UIImageButton btn_close;

    public UIImageButton btn_buy;

    public GameObject go_buy_highlight;

    public GameObject go_cardRoot;

    public Card cardPrefab;

    private Card card;

    public UILabel midTip;

    public UILabel bottomTip;

    public UIDraggablePanel dragPanel;

    public UITable table;

    public UIGrid grid;

    public UISprite offerLight;

    public UILabel offerLab;

    public UISprite free;

    public GameObject couponRewardPrefab;

    public CouponReward couponReward;

    public UIEventListener vipPopup;

    /// <summary>
    /// Seconds a full bar (slider value 1) takes to fill; a smaller target fills in proportionally
    /// less time.
    /// </summary>
    private float fAnimTime = 1.4f;

    private float vipSliderValue;

    public GameObject VIPInfo;

    public UILabel VIPLV;

    public UILabel VIPExp;

    public UISprite VIPLVIcon;

    public UISlider VIPExpProgress;

    /// <summary>
    /// The selected row; null until the first selection.
    /// </summary>
    private PaymentItem mActiveItem;

    private PayoutVO pvo;

    /// <summary>
    /// Rows in payout package order, which SetFoucItem relies on when it turns a package index into
    /// a row.
    /// </summary>
    private List<PaymentItem> itemList = new List<PaymentItem>();

    private List<ItemObj> itemObjList = new List<ItemObj>();

    public IActionHandler actionHandler;

    public PaymentItem ActiveItem
    {
        get
        {
            return this.mActiveItem;
        }
        // Hides the light and sp highlights on every other row and refreshes the side panel for
        // the new row; OnItemClick turns on the new row's own highlights.
        set
        {
            this.mActiveItem = value;
            foreach (PaymentItem current in this.itemList)
            {
                current.SetActive(current != value);
                if (this.mActiveItem != current)
                {
                    current.light.gameObject.SetActive(false);
                    current.sp.gameObject.SetActive(false);
                }
                if (current == value)
                {
                    this.UpdateRightPanel(current);
                }
            }
        }
    }

    /// <summary>
    /// Creates the single card preview at 55% scale under go_cardRoot; clicking it asks for detail
    /// on the selected package's card.
    /// </summary>
    private void Awake()
    {
        this.card = (UnityEngine.Object.Instantiate(cardPrefab) as Card);
        this.card.transform.parent = this.go_cardRoot.transform;
        this.card.transform.localScale = new UnityEngine.Vector3(0.55f, 0.55f, 1f);
        this.card.transform.localPosition = UnityEngine.Vector3.zero;
        UIEventListener.Get(card.gameObject).onClick = OnClickFreeCard;
        if (null != vipPopup)
            vipPopup.onClick = OnClickVipPopup;
    }

    private void Start()
    {
        Utils.BindButtonClickEvent(this.btn_close.gameObject, "OnCloseClick", base.gameObject);
        Utils.BindButtonClickEvent(this.btn_buy.gameObject, "OnBuyClick", base.gameObject);
        // The coupon reward popup is created inactive at local z -500 and stays hidden until the
        // mediator fills and shows it.
        couponReward = (UnityEngine.Object.Instantiate(couponRewardPrefab) as GameObject).GetComponent<CouponReward>();
        couponReward.transform.parent = this.transform;
        couponReward.transform.localScale = UnityEngine.Vector3.one;
        couponReward.transform.localPosition = new UnityEngine.Vector3(couponReward.transform.localPosition.x, couponReward.transform.localPosition.y, -500);
        couponReward.gameObject.SetActive(false);
    }

    public void SetContent(PayoutVO payoutResponse)
    {
        // A null response leaves the screen as it is.
        if (payoutResponse == null)
        {
            return;
        }

        MainContainer.ShowScreenMask(false, false, false, null, null, 0.6f);
        this.pvo = payoutResponse;
        // Old rows are destroyed first, so repeated manifests do not pile up rows.
        this.ClearEventsList();
        foreach (PayoutVO.Payout current in payoutResponse.result.packages)
        {
            PaymentItem paymentItem = UnityEngine.Object.Instantiate(this.itemPrefab) as PaymentItem;
            paymentItem.transform.parent = this.table.gameObject.transform;
            paymentItem.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
            paymentItem.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
            paymentItem.SetContents(current);
            paymentItem.onGemsItemClick = new PaymentItem.clickDelegate(this.OnItemClick);
            this.itemList.Add(paymentItem);
        }
        // A requested focus wins; otherwise the first package is selected, if there is one.
        if (!string.IsNullOrEmpty(PaymentProxy.focusId))
        {
            SetFoucItem(PaymentProxy.focusId);    
        }
        else if (this.itemList.Count > 0)
        {
            this.OnItemClick(this.itemList[0]);
        }
        // Asks the table to lay out the new rows and resets the drag panel's scroll.
        this.table.repositionNow = true;
        this.dragPanel.ResetPosition();
        if (ApplicationVO.IsFeatureOn(ApplicationVO.FEATURE_VIP))
        {
            VIPInfo.gameObject.SetActive(true);
            PlayerInfo playerInfo = PlayerInfoProxy.GetPlayerInfo();
            UILabel temp = null;
            DownCounting temp2 = null;
            // Local variables stand in for the ref parameters this screen has no widgets for.
            VIPMainPage.SetVIPInfo(ref VIPLVIcon, ref VIPExpProgress, ref VIPLV, ref VIPExp, ref temp, ref temp2);
            StartCoroutine(AnimSliderValue());
        }
        else
        {
            VIPInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Replays the bar from 0 to the value SetVIPInfo set. After a 0.3 s pause it adds deltaTime /
    /// fulltime * target each frame and clamps the last step. Example: a target of 0.5 gives
    /// fulltime 0.7 s, so each frame adds about deltaTime * 0.714 and the bar fills in about 0.7 s.
    /// A target of 0 skips the loop, so fulltime is never divided by while it is 0.
    /// </summary>
    private IEnumerator AnimSliderValue()
    {
        vipSliderValue = VIPExpProgress.sliderValue;
        float fulltime = vipSliderValue * fAnimTime;
        VIPExpProgress.sliderValue = 0;
        yield return new UnityEngine.WaitForSeconds(0.3f);
        while (VIPExpProgress.sliderValue < vipSliderValue)
        {
            if (VIPExpProgress.sliderValue + UnityEngine.Time.deltaTime / fulltime * vipSliderValue >= vipSliderValue)
            {
                VIPExpProgress.sliderValue = vipSliderValue;
            }
            else
            {
                VIPExpProgress.sliderValue += UnityEngine.Time.deltaTime / fulltime * vipSliderValue;
            }
            yield return 1;    
        }
        VIPExpProgress.sliderValue = vipSliderValue;
        yield return 1;    
    }

    /// <summary>
    /// Unloads each row's icon, destroys the row at once and empties itemList.
    /// </summary>
    public void ClearEventsList()
    {
        this.table.Reposition();
        this.dragPanel.ResetPosition();
        foreach (PaymentItem current in this.itemList)
        {
            current.Clean();
            UnityEngine.Object.DestroyImmediate(current.gameObject);
        }
        this.itemList.Clear();
        this.dragPanel.ResetPosition();
    }

	/// <summary>
	/// Waits a frame, then repositions the table and resets the scroll.
	/// </summary>
	private IEnumerator ResetPosition()
	{
		yield return 2;
		this.table.Reposition();
		this.dragPanel.ResetPosition();
	}

	public void UpdateUserGems( int gems )
	{
		Utils.SetLabel(this.lb_userGems, gems);
	}

    /// <summary>
    /// Grid x positions indexed by reward count: counts 1 to 4 use their own entry, and any other
    /// count uses entry 0.
    /// </summary>
    private float[] rewardCenter = new float[] { 46.0f, 145.0f, 115.0f, 82.0f, 46.0f };
    /// <summary>
    /// Pairs each row with a store product by product id; matched rows are activated and priced,
    /// and unmatched rows keep their blank price.
    /// </summary>
    public void UpdatePrice(List<KPayProduct> products)
    {
        foreach (PaymentItem current in this.itemList)
        {
            string productId = current.payoutData.itunes_productid;
            KPayProduct kPayProduct = products.Find((KPayProduct obj) => { return obj.productIdentifier == productId; });
            if (kPayProduct != null)
            {
                current.gameObject.SetActive(true);
                current.UpdatePrice(kPayProduct);
            }
        }
    }

    /// <summary>
    /// Without a card, the bonus description goes into midTip and the card root and free marker are
    /// hidden; with a card, it goes into bottomTip beside the card. Both tips are blanked first, so
    /// the unused one shows nothing.
    /// </summary>
    public void UpdateRightPanel(PaymentItem item)
    {
        PayoutVO.Payout payoutData = item.payoutData;
        string[] idParts = payoutData.itunes_productid.Split(new char[]
		{
			'.'
		});
        if (idParts.Length < 1)
        {
            return;
        }
        Utils.SetLabel(this.midTip, string.Empty);
        Utils.SetLabel(this.bottomTip, string.Empty);
        string text = payoutData.bonus_description;
        if (payoutData.card == null)
        {
            this.go_cardRoot.SetActive(false);
            this.free.gameObject.SetActive(false);
            Utils.SetLabel(this.midTip, text);
        }
        else
        {
            this.go_cardRoot.SetActive(true);
            Utils.SetLabel(this.bottomTip, text);
            this.card.SetContent(payoutData.card, null, false, false);
            this.free.gameObject.SetActive(true);
        }
        if (payoutData.showOffer)
        {
            this.offerLight.gameObject.SetActive(true);
            this.offerLab.gameObject.SetActive(true);
            Utils.SetLabel(this.offerLab, payoutData.offerTitle);
        }
        else
        {
            this.offerLight.gameObject.SetActive(false);
            this.offerLab.gameObject.SetActive(false);
        }
        
        // UpdateRewards sets the grid's x and UpdateLayout then sets its y, and each keeps the
        // other's value.
        this.UpdateRewards(item);
        this.UpdateLayout(item);
    }

    /// <summary>
    /// Selects the row and turns on its highlights and the buy highlight, which OnBuyClick turns
    /// off again.
    /// </summary>
    public void OnItemClick(PaymentItem item)
    {
        this.ActiveItem = item;
        this.go_buy_highlight.SetActive(true);
        item.light.gameObject.SetActive(true);
        item.sp.gameObject.SetActive(true);
    }

    public void OnBuyClick()
    {
        this.go_buy_highlight.SetActive(false);
        // With nothing selected, a buy click only clears the highlight.
        if (this.ActiveItem != null)
        {
            this.actionHandler.handleAction("payment_ac_buy", this.ActiveItem, this);
        }
    }

    public void OnCloseClick()
    {
        this.actionHandler.handleAction("payment_close_dialog", null, this);
    }

    public void OnClickFreeCard( GameObject obj )
    {
        if ( this.ActiveItem != null && this.ActiveItem.payoutData.card != null )
        {
            this.actionHandler.handleAction( "payment_card_detail", this.ActiveItem.payoutData.card, this );
        }
    }
    private void OnClickVipPopup(GameObject obj)
    {
        if (actionHandler != null)
            actionHandler.handleAction("payment_vip_detail", null, this);
    }

    /// <summary>
    /// Adds an ItemObj to the grid for each non-null reward after calling fixData on it; null
    /// entries are skipped but still count in itemCount. Example: 3 items put the grid at x =
    /// rewardCenter[3] = 82, and 6 items fall back to rewardCenter[0] = 46.
    /// </summary>
    public void UpdateRewards(PaymentItem item)
    {
        PayoutVO.Payout payoutData = item.payoutData;
        ClearRewards();
        if (payoutData.items != null && payoutData.items.Length > 0)
        {
            foreach (RewardBaseVO reward in payoutData.items)
            {
                if (reward != null)
                {
                    ItemObj itemObj = UnityEngine.Object.Instantiate(this.itemObjPrefab) as ItemObj;
                    itemObj.gameObject.transform.parent = this.grid.gameObject.transform;
                    itemObj.gameObject.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
                    itemObj.gameObject.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
                    reward.fixData();
                    itemObj.SetContent(reward);
                    this.itemObjList.Add(itemObj);
                }
            }
            int itemCount = payoutData.items.Length;
            if (itemCount > 0 && itemCount <= 4)
            {
                grid.gameObject.transform.localPosition = new UnityEngine.Vector3(rewardCenter[itemCount], grid.gameObject.transform.localPosition.y, grid.gameObject.transform.localPosition.z);
            }
            else
            {
                grid.gameObject.transform.localPosition = new UnityEngine.Vector3(rewardCenter[0], grid.gameObject.transform.localPosition.y, grid.gameObject.transform.localPosition.z);
            }
            this.grid.repositionNow = true;
        }
        grid.Reposition();
    }

    /// <summary>
    /// Unloads each reward's image and destroys the reward at once, skipping null entries.
    /// </summary>
    public void ClearRewards()
    {
        this.grid.Reposition();
        foreach (ItemObj current in this.itemObjList)
        {
            if (current != null && current.gameObject != null)
            {
                current.Clean();
                TextureHelper.UnloadTexture(current.image);
                UnityEngine.Object.DestroyImmediate(current.gameObject);
            }
        }
    }

    public void OnShowProtocol()
    {
        this.actionHandler.handleAction("payment_show_protocol", null, this);
    }

    private float[] layout1 = new float[] { -150, -310 };
    private float[] layout2 = new float[] { -100, -270 };
    private float[] layout3 = new float[] { -150, -335, -368 };
    /// <summary>
    /// Chooses one of four vertical arrangements from whether the package has a card and whether it
    /// has rewards. Rewards only uses layout2 for the grid and midTip, a card with rewards uses
    /// layout3 for the card root, grid and bottomTip, neither moves midTip to -200, and a card only
    /// uses layout1 for the card root and bottomTip. Only y changes; x and z are kept.
    /// </summary>
    public void UpdateLayout(PaymentItem item)
    {
        PayoutVO.Payout payoutData = item.payoutData;
        if ( payoutData.card == null && payoutData.items != null && payoutData.items.Length > 0 )
        {
            this.grid.gameObject.transform.localPosition = new UnityEngine.Vector3(this.grid.gameObject.transform.localPosition.x, layout2[0], this.grid.gameObject.transform.localPosition.z);
            if (midTip.gameObject != null)
            {
                this.midTip.gameObject.transform.localPosition = new UnityEngine.Vector3(this.midTip.gameObject.transform.localPosition.x, layout2[1], this.midTip.gameObject.transform.localPosition.z);
            }
        }
        else if ( payoutData.card != null && payoutData.items != null && payoutData.items.Length > 0 )
        {
            this.grid.gameObject.transform.localPosition = new UnityEngine.Vector3(this.grid.gameObject.transform.localPosition.x, layout3[1], this.grid.gameObject.transform.localPosition.z);
            if (bottomTip.gameObject != null)
            {
                this.bottomTip.gameObject.transform.localPosition = new UnityEngine.Vector3(this.bottomTip.gameObject.transform.localPosition.x, layout3[2], this.bottomTip.gameObject.transform.localPosition.z);
            }
            this.go_cardRoot.gameObject.transform.localPosition = new UnityEngine.Vector3(this.go_cardRoot.gameObject.transform.localPosition.x, layout3[0], this.go_cardRoot.gameObject.transform.localPosition.z);
        }
        else if ( payoutData.card == null && (payoutData.items == null || payoutData.items.Length == 0) )
        {
            if (this.midTip.gameObject != null)
            {
                this.midTip.gameObject.transform.localPosition = new UnityEngine.Vector3(this.midTip.gameObject.transform.localPosition.x, -200, this.midTip.gameObject.transform.localPosition.z);
            }
        }
        else if ( payoutData.card != null && (payoutData.items == null || payoutData.items.Length == 0) )
        {
            this.go_cardRoot.gameObject.transform.localPosition = new UnityEngine.Vector3(this.go_cardRoot.gameObject.transform.localPosition.x, layout1[0], this.go_cardRoot.gameObject.transform.localPosition.z);
            if (bottomTip.gameObject != null)
            {
                this.bottomTip.gameObject.transform.localPosition = new UnityEngine.Vector3(this.bottomTip.gameObject.transform.localPosition.x, layout1[1], this.bottomTip.gameObject.transform.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Selects the row of the package whose "BuyGems_" + currency string equals id. If several
    /// packages match, the last one wins, and with no match the first row is selected. Example: id
    /// "BuyGems_500" selects the package with currency 500.
    /// </summary>
    public void SetFoucItem(string id)
    {
        if ( string.IsNullOrEmpty(id) )
        {
            return;
        }
        string textId = string.Empty;
        int focusIndex = 0;
        foreach ( PayoutVO.Payout payout in pvo.result.packages )
        {
            textId = "BuyGems_" + payout.currency;
            if ( textId == id )
            {
                focusIndex = pvo.result.packages.IndexOf(payout);
            }
        }
        this.OnItemClick(this.itemList[focusIndex]);        
    }
}
