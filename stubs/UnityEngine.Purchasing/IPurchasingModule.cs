// Stand-in for UnityEngine.Purchasing's IPurchasingModule (a store module handed to ConfigurationBuilder).
namespace UnityEngine.Purchasing {
	public interface IPurchasingModule {
	}
}
