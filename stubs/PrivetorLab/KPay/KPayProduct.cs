// Store stand-in (PrivetorLab.KPay, the native app store plugin): a product the store sells, with its price.
namespace PrivetorLab.KPay
{
	public class KPayProduct
	{
		public string productIdentifier;
		public string formattedPrice;
		public string price;

		public override string ToString()
		{
			return productIdentifier + " " + formattedPrice;
		}
	}
}
