/*
 * Declares an external shop that loads its products, returns product and grade details, and buys
 * or renews a subscription for a child user.
 */
using System.Collections.Generic;

namespace Fenremex.App.IAP
{
    public interface IExternalShopManager
    {
        List<ProductInfo> GetProductDetails();
        List<GradeInfo> GetGradesInfo();

        void GetShopProducts();
        void BuySubscription(ProductInfo productInfo, Fenremex.App.User.ChildUser childUser);
        void RenewSubscription(ProductInfo productInfo, Fenremex.App.User.ChildUser childUser);
    }
}
