/// <summary>
/// String keys for payment actions: buying, closing the dialog, and showing card or VIP details.
/// </summary>
public class PaymentConstant
{
    public const string AC_BUY = "payment_ac_buy";
    public const string AC_CLOSE_DLG = "payment_close_dialog";
    public const string AC_CARD_DETAIL = "payment_card_detail";
    public const string AC_VIP_DETAIL = "payment_vip_detail";
}
