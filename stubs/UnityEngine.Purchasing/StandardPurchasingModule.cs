// Stand-in for UnityEngine.Purchasing's StandardPurchasingModule: the stores behind it are the StandInStore.
namespace UnityEngine.Purchasing {
	public class StandardPurchasingModule : AbstractPurchasingModule {
		private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance() {
			return instance;
		}
	}
}
