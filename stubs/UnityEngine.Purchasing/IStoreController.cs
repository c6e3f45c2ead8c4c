// Stand-in for UnityEngine.Purchasing's IStoreController.
namespace UnityEngine.Purchasing {
	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}
}
