// Stand-in for UnityEngine.Purchasing's ProductMetadata.
namespace UnityEngine.Purchasing {
	public class ProductMetadata {
		public string localizedPriceString { get; private set; }

		public ProductMetadata(string localizedPriceString) {
			this.localizedPriceString = localizedPriceString;
		}
	}
}
