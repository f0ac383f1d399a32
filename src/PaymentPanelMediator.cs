/*
 * Mediates the payment module, passing notifications for the package manifest, store prices, gem
 * balance, bonus cards and coupon rewards to the payment view. The manifest notification pushes
 * the module and builds the package rows. Store prices are matched only against rows the view
 * already holds, so they show up only when they arrive after the manifest. View actions come back
 * through handleAction. A buy looks up the payout for the product and starts a store payment, and
 * the other actions close the module or send card detail and VIP dialog notifications.
 */
using PureMVC.Interfaces;
using PrivetorLab.KPay;
using PrivetorLab.Core;
using System.Security.Cryptography;
using PrivetorUtilities;
using System.Collections.Generic;

public class PaymentPanelMediator : ModuleMediator, IActionHandler
{
    public const string NAME = "PaymentPanelMediator";

    private PayoutVO pvo;

    public PaymentPanelView innerView
    {
        get
        {
            return base.ViewComponent as PaymentPanelView;
        }
    }

    public PaymentPanelMediator(PaymentPanelView view)
        : base("PaymentPanelMediator", view)
    {
        // Registering as the view's action handler lets view buttons reach handleAction.
        view.actionHandler = this;
    }

    public override string GetModuleName()
    {
        return "module_payment";
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnModuleSwitchedIn()
    {
        MainContainer.SetBackground("Bg/bg_deck");
        MainContainer.HideSideBar(true, null);
    }

    public override void OnModuleSwitchedOut()
    {
        base.OnModuleSwitchedOut();
        // With focusId cleared, the next manifest selects the first package unless a new focus is
        // requested.
        PaymentProxy.focusId = string.Empty;
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = base.ListNotificationInterests();
        list.Add("module_payment");
        list.Add("payment_manifest");
        list.Add("payment_update_gems");
        list.Add("payment_show_card");
        list.Add("paymentShowCouponRewards");

        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        base.HandleNotification(notification);
        switch (notification.Name)
        {
            case "payment_manifest":
                {
                    PayoutVO pvo = notification.Body as PayoutVO;
                    this.pvo = pvo;
                    this.Push(false, true);
                    innerView.SetContent(pvo);
                    this.pvo = pvo;
                    innerView.UpdateUserGems(PlayerInfoProxy.Instance().data.gems);
                    break;
                }
            case "module_payment":
                {
                    List<KPayProduct> products = notification.Body as List<KPayProduct>;
                    // A null or empty product list leaves the current prices unchanged.
                    if (products != null && products.Count > 0)
                    {
                        innerView.UpdatePrice(products);
                    }
                    break;
                }
            case "payment_update_gems":
                {
                    SoundHelper.PlaySFX("UI/BuyGem1", SoundCategory.UI);
                    // The body must be a boxed int, since the cast throws otherwise.
                    int gems = (int)notification.Body;
                    innerView.UpdateUserGems(gems);
                    break;
                }
            case "payment_show_card":
                {
                    // The cards are not shown here; they are sent on as a new-card notification.
                    DeckItemVO[] card = (DeckItemVO[])notification.Body;
                    SendNotification("module_get_new_card", card);
                    break;
                }
            case "paymentShowCouponRewards":
                {
                    QuestRewardNewVO[] rewards = (QuestRewardNewVO[])notification.Body;
                    // The popup is filled before it is shown, so it never appears with stale
                    // rewards.
                    innerView.couponReward.setContent(rewards);
                    innerView.couponReward.show();
                    break;
                }
        }
    }

    /// <summary>
    /// Starts a store purchase only when a payout response is cached and holds a payout for the
    /// product id; otherwise it returns before the connecting indicator appears. The payment
    /// carries the response's tracking id, the payout id as text, and an MD5 hash of naid, or an
    /// empty string when naid is empty.
    /// </summary>
    public void OnBuy(KPayProduct item)
    {
        HDebug.Log("buy product");
        if (PaymentProxy.payoutResponse == null)
        {
            return;
        }
        PayoutVO.Payout payout = PaymentProxy.payoutResponse.PayoutByProductId(item.productIdentifier);
        if (payout == null)
        {
            return;
        }
        MainContainer.ShowConnecting(true);
        string empty = string.Empty;
        if (!string.IsNullOrEmpty(ApplicationVO.naid))
        {
            MD5 mD = MD5.Create();
            empty = Utils.GetMd5Hash(mD, ApplicationVO.naid.ToString());
        }
        HDebug.Log("naidHash = " + empty + "\n");
        KPayMgr.AddPayment(item.productIdentifier, 1, PaymentProxy.payoutResponse.result.externalTrkid, payout.payoutid.ToString(), empty);
    }

    /// <summary>
    /// Dispatches view actions by name; a name not listed, such as "payment_show_protocol", matches
    /// no case and does nothing.
    /// </summary>
    public void handleAction(string action, object data, object sender)
    {
        switch (action)
        {
            case "payment_ac_buy":
                {
                    PaymentItem paymentItem = data as PaymentItem;
                    // A row whose store price has not arrived has no storeData and cannot be
                    // bought.
                    if (paymentItem != null && paymentItem.storeData != null)
                    {
                        this.OnBuy(paymentItem.storeData);
                    }
                    break;
                }
            case "payment_close_dialog":
                    this.Pop(true);
                break;
            case "payment_card_detail":
                {
                    DeckItemVO deckItemVO = data as DeckItemVO;
                    if (deckItemVO != null)
                    {
                        SendNotification("showCardBrowser", deckItemVO);
                    }
                    break;
                }
            case "payment_vip_detail":
                    // The VIP detail dialog always opens the same fixed texture.
                    OTATextureDialogVO vo = new OTATextureDialogVO();
                    vo.textureName = "trigger_GrailKnight";
                    SendNotification("showOTATextureDialog", vo);
                break;
        }
    }
}
