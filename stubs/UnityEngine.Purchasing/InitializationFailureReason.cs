// Stand-in for UnityEngine.Purchasing's InitializationFailureReason.
namespace UnityEngine.Purchasing {
	public enum InitializationFailureReason {
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}
}
