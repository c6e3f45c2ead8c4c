// Stand-in for UnityEngine.Purchasing's ProductCollection.
namespace UnityEngine.Purchasing {
	public class ProductCollection {
		public Product[] all { get; private set; }

		internal ProductCollection(Product[] all) {
			this.all = all;
		}

		public Product WithID(string id) {
			foreach (Product product in all) {
				if (product.definition.id == id)
					return product;
			}
			return null;
		}
	}
}
