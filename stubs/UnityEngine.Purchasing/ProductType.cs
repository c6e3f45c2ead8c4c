// Stand-in for UnityEngine.Purchasing's ProductType.
namespace UnityEngine.Purchasing {
	public enum ProductType {
		Consumable,
		NonConsumable,
		Subscription
	}
}
