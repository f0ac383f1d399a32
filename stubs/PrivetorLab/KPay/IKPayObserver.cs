// Store stand-in (PrivetorLab.KPay, the native app store plugin): the callbacks the store makes to the game.
namespace PrivetorLab.KPay
{
	public interface IKPayObserver
	{
		void storeUserIdReceived(string param);
		void purchaseFailedError(string error);
		void productListReceived(KPayProduct[] allProducts);
		void productListRequestFailed(string error);
		void purchaseCanceled(KPayTransaction transaction);
		void purchaseFailed(KPayTransaction transaction);
		void productPurchaseAwaitingConfirmation(KPayTransaction transaction);
	}
}
