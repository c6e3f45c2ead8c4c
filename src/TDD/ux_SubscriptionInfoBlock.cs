/*
 * Test component that loads product info from its test case URL and shows it in a
 * SubscriptionInfoBlock, passing false as the second argument just as BuyChildSubscription does.
 */
using Fenremex.App.IAP;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using Fenremex.Core.Network;
using Fenremex.App;
using UnityEngine;

namespace Fenremex.TDD
{
	public class ux_SubscriptionInfoBlock : ComponentTester<ProductInfo>
	{
		[InjectComponent("prefab_SubscriptionInfoBlock")] SubscriptionInfoBlock subscriptionInfoBlock;

		protected override string TestCaseURL {
			get {
				return "/in-app-purchase/product-info";
			}
		}

		void ApplyModel(ProductInfo model) {
            subscriptionInfoBlock.ApplyModel(model, false);
		}
	}
}
