// Stand-in for UnityEngine.Purchasing's Product: transactionID and receipt are set when the stand-in store pays for it.
namespace UnityEngine.Purchasing {
	public class Product {
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; private set; }
		public string transactionID { get; internal set; }
		public string receipt { get; internal set; }

		internal Product(ProductDefinition definition, ProductMetadata metadata) {
			this.definition = definition;
			this.metadata = metadata;
			availableToPurchase = true;
		}
	}
}
