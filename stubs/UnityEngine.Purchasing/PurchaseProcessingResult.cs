// Stand-in for UnityEngine.Purchasing's PurchaseProcessingResult.
namespace UnityEngine.Purchasing {
	public enum PurchaseProcessingResult {
		Complete,
		Pending
	}
}
