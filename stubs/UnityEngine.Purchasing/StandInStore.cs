// Stand-in for the app store behind UnityEngine.Purchasing: nothing is paid; every purchase is declined unless a test called PayNextPurchase first.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public class StandInStore : IStoreController, IExtensionProvider {
		private const string Price = "0.00";

		private static bool payNext;

		private readonly IStoreListener listener;

		public ProductCollection products { get; private set; }

		internal StandInStore(IStoreListener listener, List<ProductDefinition> definitions) {
			this.listener = listener;
			var all = new Product[definitions.Count];
			for (int i = 0; i < all.Length; i++)
				all[i] = new Product(definitions[i], new ProductMetadata(Price));
			products = new ProductCollection(all);
		}

		/// <summary>
		/// For tests only: the next InitiatePurchase (of any store) is paid and handed to ProcessPurchase
		/// instead of being declined.
		/// </summary>
		public static void PayNextPurchase() {
			payNext = true;
		}

		public void InitiatePurchase(Product product) {
			if (!payNext) {
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			payNext = false;
			product.transactionID = Guid.NewGuid().ToString("N");
			product.receipt = "{\"Store\":\"StandInStore\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
			listener.ProcessPurchase(new PurchaseEventArgs(product));
		}
	}
}
