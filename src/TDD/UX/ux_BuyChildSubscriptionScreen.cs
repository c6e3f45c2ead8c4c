/*
 * Test component that asks the external shop manager for its products each time it is enabled.
 */
using Fenremex.App;
using Fenremex.App.IAP;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core;
using Fenremex.App.User;

namespace Fenremex.TDD.UX {
	public class ux_BuyChildSubscriptionScreen : MonoBehaviourV2 {
		[InjectComponent("BuyChildSubscriptionScreen")] BuyChildSubscription screen;
		[Inject] IExternalShopManager externalShopManager;
		[Inject] Lazy<WelcomeManager> welcomeScreenManager; 

		/// <summary>
		/// Runs on every enable, not just the first, so reopening the screen requests the products
		/// again.
		/// </summary>
		protected override void OnEnable () {
			externalShopManager.GetShopProducts ();
		}
	}
}
