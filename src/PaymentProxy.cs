using PureMVC.Patterns;
using PrivetorLab.KPay;
using System.Collections.Generic;

/// <summary>
/// The gem store's data: the payout list from the server and the products the store sells.
/// </summary>
public class PaymentProxy : Proxy
{
	public new const string NAME = "PaymentProxy";

	/// <summary>"BuyGems_" + gems of the package to select when the store opens; empty selects the first.</summary>
	public static string focusId = string.Empty;

	public static PayoutVO payoutResponse;

	public static List<PayoutVO.Payout> payoutList;

	public static List<KPayProduct> allProducts;

	public PaymentProxy() : base(NAME)
	{
	}

	/// <summary>
	/// Fetches the payout list, opens the store with it ("payment_manifest") and then asks the store
	/// for the packages' products, whose prices StoreKitListener hands on.
	/// </summary>
	public void Payouts()
	{
		Dictionary<string, string> strs = new Dictionary<string, string>();
		strs.Add("action", "PayService.getPayouts");
		DServerConnection.instance.Post<PayoutVO>("api/pay/getpayouts.php", strs, new CompleteCallBack<PayoutVO>(this.PayoutsCompleteHandler), null);
	}

	private void PayoutsCompleteHandler(PayoutVO payouts)
	{
		if (payouts.success)
		{
			payoutResponse = payouts;
			SendNotification("payment_manifest", payouts);
			KPayMgr.RequestProductData(payouts.result.packages.ConvertAll(p => p.itunes_productid).ToArray());
		}
	}

	public static void SetProducts(KPayProduct[] products)
	{
		allProducts = new List<KPayProduct>(products);
	}

	public static void CallSendNotification(string notificationName, object body)
	{
		ApplicationFacade.Instance.SendNotification(notificationName, body);
	}
}
