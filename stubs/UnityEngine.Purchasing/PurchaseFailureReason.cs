// Stand-in for UnityEngine.Purchasing's PurchaseFailureReason.
namespace UnityEngine.Purchasing {
	public enum PurchaseFailureReason {
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown
	}
}
