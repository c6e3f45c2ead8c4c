// Stand-in for UnityEngine.Purchasing's AbstractPurchasingModule.
namespace UnityEngine.Purchasing {
	public abstract class AbstractPurchasingModule : IPurchasingModule {
	}
}
