// Analytics stand-in (SODAImpl, the game's wrapper of the SODA purchase-tracking SDK): logs each verified purchase.
using PrivetorLab.KPay;

public class SODAImpl
{
	private static readonly SODAImpl instance = new SODAImpl();

	public static SODAImpl Instance
	{
		get { return instance; }
	}

	public void PurchaseVerified(KPayTransaction transaction)
	{
		UnityEngine.Debug.Log("SODA: purchase verified " + transaction);
	}
}
