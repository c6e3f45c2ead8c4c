/*
 * Test scene driver for the renew-subscription screen that asks the shop manager to fetch its
 * products when it is enabled.
 */
using Fenremex.App;
using Fenremex.App.IAP;
using Fenremex.Core.IOC;
using UnityEngine;

namespace Fenremex.TDD.UX {
	public class ux_RenewChildSubscriptionScreen : MonoBehaviourV2 {
		[InjectComponent("RenewChildSubscriptionScreen")]
		RenewChildSubscription screen;

		[Inject]
		IExternalShopManager externalShopManager;
		[Inject]
		Lazy<WelcomeManager> welcomeScreenManager;
			
		protected override void OnEnable() {
			externalShopManager.GetShopProducts();
		}
	}
}
