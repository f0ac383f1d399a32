// Store stand-in (PrivetorLab.KPay, the native app store plugin): one purchase and how it ended.
namespace PrivetorLab.KPay
{
	public class KPayTransaction
	{
		public string productIdentifier;
		public string transactionIdentifier;
		public string purchaseData;
		public string dataSignature;
		public string externalTrkid;
		public string payoutid;
		public int error_code;

		public override string ToString()
		{
			return string.Format("KPayTransaction(product={0}, transaction={1}, payout={2}, error={3})", productIdentifier, transactionIdentifier, payoutid, error_code);
		}
	}
}
