/*
 * Unity component that links the native store plugin to the game. Enabling it registers the
 * component with KPayMgr as the payment observer. The plugin then calls back with the product
 * list, which is matched against the server's packages in PaymentProxy, and with purchase
 * outcomes. A purchase awaiting confirmation goes to the server for receipt verification, and the
 * store transaction is finished and gems, cards and events updated only after the server answers.
 * Failures and cancellations hide the connecting indicator and report an error code to the server.
 */
using UnityEngine;
using System;
using PrivetorLab.KPay;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using System.Globalization;
using PrivetorUtilities;
using PrivetorLab.Adx;
using PrivetorLab.Util;

[Serializable]
public class StoreKitListener : MonoBehaviour, IKPayObserver
{
	public const string PAY_TYPE_GETLIST_ERROR = "10";

	public static Action<List<PayoutVO.Payout>> payoutListCallback;
	public static Action payoutListFailedCallback;

	/// <summary>
	/// Maps each store product id to the cents string sent for receipt verification. A purchased id
	/// missing here makes the indexer throw KeyNotFoundException before any request goes out.
	/// </summary>
	private Dictionary<string, string> centsMap = new Dictionary<string, string>(){
		{"com.privetor.cncardgame.tier5", "499"},
		{"com.privetor.cncardgame.tier10", "999"},
		{"com.privetor.cncardgame.tier20", "1999"},
		{"com.privetor.cncardgame.tier30", "2999"},
		{"com.privetor.cncardgame.tier50", "4999"},
		{"com.privetor.cncardgame.tier60", "9999"}
	};

    /// <summary>
    /// Set on every enable and cleared after the first product list, so the native payment observer
    /// is added once per enable.
    /// </summary>
    public static bool firstLoad = false;

	private static void DebugPut(string method, string msg)
	{
		HDebug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@\n" + method + "\n" + msg);
	}

    void OnEnable()
    {
        firstLoad = true;
        this.RegisterCallback();
    }
            
    private void RegisterCallback()
	{
        KPayMgr.InitWithObserver(this, false);
	}


    /// <summary>
    /// Only the iPhone player tears the plugin down; on other platforms disabling leaves it
    /// registered.
    /// </summary>
    void OnDisable()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            KPayMgr.DestoryAll();
        }
    }

	public void storeUserIdReceived(string param)
	{
	}

	public void purchaseFailedError(string error)
	{
		MainContainer.ShowConnecting(false);
	}

	/// <summary>
	/// PaymentProxy.payoutResponse must already hold the server's packages. Each package whose
	/// store id equals a received product's id gets that product's formatted price and is added to
	/// payoutList. Packages with no matching product are left out of the list.
	/// </summary>
	public void productListReceived(KPayProduct[] allProducts)
	{
		KDebug.Log("productListReceived:{0}", allProducts);

        PaymentProxy.SetProducts(allProducts);
        PaymentProxy.payoutList = new List<PayoutVO.Payout>();
		for (int i = 0; i < PaymentProxy.payoutResponse.result.packages.Count; i++) 
		{
			for (int j = 0; j < allProducts.Length; j++)
			{
				if (PaymentProxy.payoutResponse.result.packages[i].itunes_productid == allProducts[j].productIdentifier) 
				{
                    PaymentProxy.payoutResponse.result.packages[i].price = allProducts[j].formattedPrice;
					PaymentProxy.payoutList.Add(PaymentProxy.payoutResponse.result.packages[i]);
				}
			}
			
		}
		
		PaymentProxy.CallSendNotification("module_payment", PaymentProxy.allProducts);
		
		MainContainer.ShowConnecting(false);

        if (firstLoad)
        {
            KPayMgr.AddNativePaymentObserver();
            firstLoad = false;
        }
		HDebug.Log("received total products: " + allProducts.Length);
	}
	
	public void productListRequestFailed(string error)
	{
		MainContainer.ShowConnecting(false);
		if (payoutListFailedCallback != null)
		{
			payoutListFailedCallback();
		}

        ServerProxy.ReportClientError(error, "1000", false);
    }
	
	public void purchaseCanceled(KPayTransaction transaction)
	{
        MainContainer.ShowConnecting(false);
        // The store error code is offset, so error code 4 is reported as "2004"; purchaseFailed
        // uses 3000 the same way.
        ServerProxy.ReportClientError(transaction.ToString(), (2000 + transaction.error_code).ToString(), false);
	}
	
	
	public void purchaseFailed(KPayTransaction transaction)
	{
        HDebug.Log("purchaseFailed: " + transaction.ToString());
        MainContainer.ShowConnecting(false);
        ServerProxy.ReportClientError(transaction.ToString(), (3000 + transaction.error_code).ToString(), false);
	}

	/// <summary>
	/// Looks up a price by product id, scales it by 100 when isCents and by 1 - 0.37 = 0.63 when
	/// isNet. tier20 with both flags on gives about 1259.37; with both off it gives "19.99". An
	/// unknown id gives "0".
	/// </summary>
	public string GetNanigansProductValue(string productid, bool isNet = true, bool isCents = true)
	{
		float value = 0;
		float net = isNet? 1 - 0.37f : 1;
		float cents = isCents? 100 : 1;

		if (productid == "com.privetor.cncardgame.tier20")
		{
			value = 19.99f;
		}
		else if (productid == "com.privetor.cncardgame.tier30")
		{
			value = 29.99f;
		}
		else if (productid == "com.privetor.cncardgame.tier50")
		{
			value = 49.99f;
		}
		else if (productid == "com.privetor.cncardgame.tier5")
		{
			value = 4.99f;
		}
		else if (productid == "com.privetor.cncardgame.tier60")
        {
            value = 99.99f;
        }
		else if (productid == "com.privetor.cncardgame.tier10")
        {
            value = 9.99f;
        }
		return (value * cents * net).ToString();
	}

	public void productPurchaseAwaitingConfirmation(KPayTransaction transaction) 
	{
        HDebug.Log("Purchase successful:" + transaction.ToString());

        MainContainer.ShowConnecting (false);

        // Returning here leaves the transaction unfinished; the same happens when no known product
        // matches the transaction's id.
        if (PaymentProxy.allProducts == null)
        {
            ServerProxy.ReportClientError("productPurchaseAwaitingConfirmationEvent failed:  PaymentProxy.allProducts is null", "1000", false);
            return;
        }

        KPayProduct product = PaymentProxy.allProducts.Find(p => { return p.productIdentifier == transaction.productIdentifier; });

        if (product == null)
        {
            return;
        }

        Dictionary<string, string> payload = null;
		
		decimal cents;
		if (!Decimal.TryParse(product.price, NumberStyles.Currency, null, out cents))
        {
            HDebug.Log("Payment parse cents error!!!!!!!!!!");
        }
		
		// Receipt data and signature come from the store transaction; the cents value comes from
		// centsMap by product id.
		payload = new Dictionary<string, string>(){
			{"action", "PayService.verifyReceipt"},
			{"cents", centsMap[transaction.productIdentifier]},
			{"response-data", transaction.purchaseData},
			{"response-signature", transaction.dataSignature},
			{"externalTrkid", transaction.externalTrkid},
			{"payoutid", transaction.payoutid},
			{"productid", transaction.productIdentifier}

		};
		
        DServerConnection.instance.Post<PayResultVO>("api/pay/verifyreceipt.php", payload, delegate(PayResultVO payResponse)
		{
            HDebug.Log("Pay response returned");

			// "true" and "alreadyactivated" both finish the transaction and send the gem and card
			// notifications. "false" finishes it without rewards, and any other value leaves it
			// pending.
			switch (payResponse.result["success"])
			{
			case "true":
			case "alreadyactivated":
                if (payResponse.couponReward != null)
                {
                    ApplicationFacade.Instance.SendNotification("paymentShowCouponRewards", payResponse.couponReward);
                }
                KPayMgr.FinishTransaction(transaction.transactionIdentifier);

                PaymentProxy.CallSendNotification("payment_update_gems", payResponse.gems);
                if (payResponse.card != null)
                {
                    PaymentProxy.CallSendNotification("payment_show_card", payResponse.card);
                }

                // An exception from purchase verification is caught and reported, so the sale
                // event below is still sent.
                try
                {
                    SODAImpl.Instance.PurchaseVerified(transaction);
                }
                catch (Exception e)
                {
                    ServerProxy.ReportClientError("SODA PurchaseVerify exception" + e.Message, "100002", false);
                }
                // ADX
                
                PrivetorLab.Adx.ADX.SendAdXEvent("Sale", this.GetNanigansProductValue(product.productIdentifier, false, false).ToString(), "USD");

				break;
			case "false":
				HDebug.Log("Payment Server Return Error");
                KPayMgr.FinishTransaction(transaction.transactionIdentifier);
				break;
			default: break;
			}
        }, null);
	}

}
