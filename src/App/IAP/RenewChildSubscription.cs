/*
 * Workflow screen for renewing a child's subscription. It sets its title at awake and stores the
 * latest child user and product info as bus messages arrive. On the renew command it passes both
 * stored values to the external shop manager. The child and the product must both have arrived
 * before the renew command, because the renew call uses whatever values are stored at that moment.
 */
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;
using Fenremex.App.User;
using UnityEngine.UI;

namespace Fenremex.App.IAP
{
	public class RenewChildSubscription : MonoBehaviourV2, IWorkflowScreen {
		
		[Inject]
		Babel babel;
		[Inject]
		private IExternalShopManager externalShopManager;

		[InjectComponent("FormTitle")]
		Text formTitle;
		[InjectComponent("AccountTile")]
		SimplifiedAccountTile accountTile;
		[InjectComponent("SubscriptionInfoBlock")]
		SubscriptionInfoBlock subscriptionInfoBlock;

		private ProductInfo productInfo;
		private ChildUser child;

		#region Implementing IWorkflowScreen
		void IWorkflowScreen.WhenBack()
		{

		}

		string IWorkflowScreen.GetPreferredTransition()
		{
			return "WipeOutToBottom";
		}
		#endregion

		protected override void AfterAwake() {
			formTitle.text = babel.GetText("Renew your child");
			formTitle.alignment = UnityEngine.TextAnchor.MiddleCenter;

		}

		[Subscribe("model://current/child-user")]
		public void OnCurrentChildUser(ChildUser user) {
			child = user;
			accountTile.ApplyModel(child);
		}

		[Subscribe("cmd://iap/shop/renew")]
		public void OnRenewSubscription() {
			externalShopManager.RenewSubscription(productInfo, child);
		}

		[Subscribe("model://iap/shop/updated")]
		public void ShopManagerEnabled(bool updated) {
			// Takes the first product in the shop's list and shows it in the info block; an empty
			// list would throw here.
			productInfo = externalShopManager.GetProductDetails()[0];
			subscriptionInfoBlock.ApplyModel(productInfo, true);
		}

	}
}
