// Stand-in for UnityEngine.Purchasing's ConfigurationBuilder: collects the products to ask the store for.
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public class ConfigurationBuilder {
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		private ConfigurationBuilder() {
		}

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) {
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type) {
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}
}
