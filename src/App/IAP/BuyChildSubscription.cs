/*
 * Runs the add-child subscription screen. On enable it fills the title and more-info text with
 * localized strings; the welcome model supplies the selling-points text, and the shop-updated
 * signal makes the first product the one shown and bought. On the buy command it builds a
 * ChildUser from the signup form data and passes it, with that product, to the external shop
 * manager. A buy before any shop update passes a null product.
 */
using SimpleJson;
using Fenremex.App.User;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.Core.i18n;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.IAP
{
	public class BuyChildSubscription : MonoBehaviourV2 
	{
		[Inject] SignupAccountManager signupAccountManager;
		[Inject] Babel babel; 
		[Inject] IExternalShopManager externalShopManager;

		// Screen ux elements
		[InjectComponent("FormTitle")] Text formTitle;
		[InjectComponent("UspTextHolder")] Text uspTextHolder;
		[InjectComponent("MoreInfoTextHolder")] Text moreInfoTextHolder;

		[InjectComponent("SubscriptionInfoBlock")] SubscriptionInfoBlock subscriptionInfoBlock;

		// Model
		private ProductInfo productInfo;

		protected override void AfterAwake() {
			base.AfterAwake ();
			// Left empty until the welcome model signal supplies the text.
			uspTextHolder.text = string.Empty;
		}

		protected override void OnEnable() {
			base.OnEnable ();
			formTitle.text = babel.GetText ("Add your child");
			formTitle.alignment = TextAnchor.MiddleCenter;

			moreInfoTextHolder.text = babel.GetText("Monthly, half year and special offers on our website.");
			moreInfoTextHolder.alignment = TextAnchor.MiddleCenter;
		}

		[Subscribe("cmd://iap/shop/buy")]
		public void OnBuySubscription() {

			//Create individual child model which we will use to add to external shop
			ChildUser childUser = new ChildUser();
			childUser.display_name = signupAccountManager.ChildFormData.fullname;
			// int.Parse throws if gradeId is null or not a whole number, so the signup form must
			// hold a numeric grade first.
			childUser.grade_id = int.Parse(signupAccountManager.ChildFormData.gradeId);

			externalShopManager.BuySubscription (productInfo, childUser);
		}

		[Subscribe("model://current/welcome")]
		public void OnTextDownloaded(WelcomeModel response) {
			uspTextHolder.text = response.usp_body;
		}

		[Subscribe("model://iap/shop/updated")]
		public void ShopManagerEnabled(bool updated)
		{
			// Only the first product is used; an empty product list makes this index throw.
			ApplyModel (externalShopManager.GetProductDetails()[0]);
		}

		public void ApplyModel (ProductInfo productInfo) {
			this.productInfo = productInfo;
			// The same product is kept for the buy command, so the block shown and the product
			// bought match.
			subscriptionInfoBlock.ApplyModel(this.productInfo, false);
		}

		[Subscribe("cmd://subscription-info-block/url-clicked")]
		public void OnUrlClicked(string url) {
			Application.OpenURL(url);
		}
	}
}
