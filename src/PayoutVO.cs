using System.Collections.Generic;

/// <summary>
/// Reply of PayService.getPayouts: the gem packages on sale and the tracking id sent with every
/// purchase.
/// </summary>
public class PayoutVO : BaseVO
{
	public PayoutResult result;

	public Payout PayoutByProductId(string productId)
	{
		return result.packages.Find(p => p.itunes_productid == productId);
	}

	public class PayoutResult
	{
		public string externalTrkid;
		public List<Payout> packages;
	}

	/// <summary>
	/// One gem package: its store product, gems (currency), bonuses and, once the store answers,
	/// its formatted price.
	/// </summary>
	public class Payout
	{
		public int payoutid;
		public string itunes_productid;
		public int currency;
		public int guildGiftPoint;
		public string special;
		public string bonus_description;
		public DeckItemVO card;
		public bool showOffer;
		public string offerTitle;
		public RewardBaseVO[] items;
		public string price;
	}
}
