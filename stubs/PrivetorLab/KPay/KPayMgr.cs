// Store stand-in (PrivetorLab.KPay, the native app store plugin): lists the "...tierN" products it is asked for at the
// App Store's US tier prices and answers every purchase unpaid; only ApproveNextPayment, which a test calls, makes one pay.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace PrivetorLab.KPay
{
	public static class KPayMgr
	{
		/// <summary>SKErrorPaymentNotAllowed: this machine has no way to pay.</summary>
		private const int ERROR_PAYMENT_NOT_ALLOWED = 4;
		/// <summary>SKErrorStoreProductNotAvailable.</summary>
		private const int ERROR_PRODUCT_NOT_AVAILABLE = 5;

		private static IKPayObserver observer;
		private static bool autoFinish;
		private static bool queueObserved;
		private static bool approveNext;
		private static int lastTransactionId;
		private static readonly List<KPayTransaction> unfinished = new List<KPayTransaction>();

		public static void InitWithObserver(IKPayObserver kPayObserver, bool autoFinishTransactions)
		{
			observer = kPayObserver;
			autoFinish = autoFinishTransactions;
		}

		/// <summary>Answers with the asked products the store sells; unknown ids are left out.</summary>
		public static void RequestProductData(string[] productIdentifiers)
		{
			Debug.Log("KPay: product request " + string.Join(",", productIdentifiers));
			List<KPayProduct> products = new List<KPayProduct>();
			foreach (string id in productIdentifiers)
			{
				decimal price = TierPrice(id);
				if (price > 0)
				{
					products.Add(new KPayProduct { productIdentifier = id, price = price.ToString("0.00", CultureInfo.InvariantCulture), formattedPrice = "$" + price.ToString("0.00", CultureInfo.InvariantCulture) });
				}
			}
			if (observer != null)
			{
				observer.productListReceived(products.ToArray());
			}
		}

		/// <summary>
		/// The US price of App Store tier N: tiers 1-50 cost N - 0.01 dollars, tiers 51-60 go up 5 dollars a tier
		/// (tier 60 is 99.99). An id not ending in "tier" and a number in 1-60 is not sold.
		/// </summary>
		public static decimal TierPrice(string productIdentifier)
		{
			int at = productIdentifier == null ? -1 : productIdentifier.LastIndexOf("tier", StringComparison.Ordinal);
			int tier;
			if (at < 0 || !int.TryParse(productIdentifier.Substring(at + 4), NumberStyles.None, CultureInfo.InvariantCulture, out tier) || tier < 1 || tier > 60)
			{
				return 0;
			}
			return (tier <= 50 ? tier : 50 + (tier - 50) * 5) - 0.01m;
		}

		/// <summary>Attaches to the payment queue: unfinished purchases are delivered again.</summary>
		public static void AddNativePaymentObserver()
		{
			queueObserved = true;
			foreach (KPayTransaction t in unfinished.ToArray())
			{
				Deliver(t);
			}
		}

		/// <summary>Lets the next AddPayment be paid. Nothing in the game calls it; a test does.</summary>
		public static void ApproveNextPayment()
		{
			approveNext = true;
		}

		public static void AddPayment(string productIdentifier, int quantity, string externalTrkid, string payoutId, string userHash)
		{
			KPayTransaction t = new KPayTransaction { productIdentifier = productIdentifier, externalTrkid = externalTrkid, payoutid = payoutId };
			bool paid = approveNext && TierPrice(productIdentifier) > 0;
			approveNext = false;
			if (!paid)
			{
				t.error_code = TierPrice(productIdentifier) > 0 ? ERROR_PAYMENT_NOT_ALLOWED : ERROR_PRODUCT_NOT_AVAILABLE;
				Debug.Log("KPay: unpaid " + t);
				if (observer != null)
				{
					observer.purchaseFailed(t);
				}
				return;
			}
			t.transactionIdentifier = (++lastTransactionId).ToString(CultureInfo.InvariantCulture);
			t.purchaseData = string.Format("{{\"productId\":\"{0}\",\"transactionId\":\"{1}\",\"quantity\":{2},\"externalTrkid\":\"{3}\",\"payoutid\":\"{4}\",\"userHash\":\"{5}\"}}",
				productIdentifier, t.transactionIdentifier, quantity, externalTrkid, payoutId, userHash);
			using (SHA256 sha = SHA256.Create())
			{
				t.dataSignature = Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(t.purchaseData)));
			}
			Debug.Log("KPay: paid " + t);
			if (!autoFinish)
			{
				unfinished.Add(t);
			}
			if (queueObserved)
			{
				Deliver(t);
			}
		}

		public static void FinishTransaction(string transactionIdentifier)
		{
			unfinished.RemoveAll(t => t.transactionIdentifier == transactionIdentifier);
		}

		public static void DestoryAll()
		{
			observer = null;
			queueObserved = false;
		}

		private static void Deliver(KPayTransaction t)
		{
			if (observer != null)
			{
				observer.productPurchaseAwaitingConfirmation(t);
			}
		}
	}
}
