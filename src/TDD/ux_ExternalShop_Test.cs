/*
 * Test component that logs each product and grade when the shop-updated signal arrives and buys
 * the first product for a fixed test child when its button is clicked. The product list kept from
 * the last update decides whether the button does anything.
 */
using Fenremex.App.IAP;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core;
using Fenremex.App.User;

namespace Fenremex.TDD
{
    public class ux_ExternalShop_Test : MonoBehaviourV2
    {
        public Button testShopApiResp;

        [Inject] IExternalShopManager externalShopManager;

        List<ProductInfo> productInfos = new List<ProductInfo>();

        protected override void AfterAwake ()
        {
            testShopApiResp.onClick.AddListener (TestPurchase);
        }

        [Subscribe("model://iap/shop/updated")]
        public void TestShopApiResp (bool updated) {

            // test product details
            List<ProductInfo> productInfos = externalShopManager.GetProductDetails ();
            List<GradeInfo> gradeInfos = externalShopManager.GetGradesInfo ();

            for (int i = 0; i < productInfos.Count; i++) {
                ProductInfo model = productInfos[i];
				logger.Debug("Product: {0}, {1}, {2}, {3}, {4}, {5}, {6}", model.name, model.duration_text, model.is_auto_renew, model.product_id, model.status_text, model.store_name, model.subscription_type);
            }

            for (int i = 0; i < gradeInfos.Count; i++) {
                GradeInfo model = gradeInfos[i];
				logger.Debug("Grade: {0}, {1}, {2}", model.grade, model.id, model.type);
            }

            // Stored so TestPurchase uses the list from the most recent update.
            this.productInfos = productInfos; 
        }

        void TestPurchase () {
            // Before the first shop update the list is empty, so clicks do nothing.
            if (productInfos.Count > 0) {
                ChildUser child = new ChildUser ();
                child.display_name = "Test Child";
                // The grade id is hard-coded at 10, unlike the real screen, which parses it from
                // the form.
                child.grade_id = 10;

                externalShopManager.BuySubscription(productInfos[0], child);
            }
		}
	}
}
