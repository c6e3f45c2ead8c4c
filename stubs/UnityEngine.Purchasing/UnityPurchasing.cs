// Stand-in for UnityEngine.Purchasing's UnityPurchasing: Initialize opens a StandInStore with the products asked for and answers at once.
namespace UnityEngine.Purchasing {
	public abstract class UnityPurchasing {
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			if (builder.products.Count == 0) {
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			var store = new StandInStore(listener, builder.products);
			listener.OnInitialized(store, store);
		}
	}
}
