// Stand-in for UnityEngine.Purchasing's IStoreListener (the pre-v5 listener API).
namespace UnityEngine.Purchasing {
	public interface IStoreListener {
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}
}
