/*
 * Holds store settings as compile-time constants: a store name, a shop endpoint path and the Unity
 * IAP product type given to products.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace Fenremex.App.IAP
{
    public static class PlatformDependentCompilation
    {
        public const string STORE_NAME = "play_store";
        public const string SHOP_URL_ENDPOINT = "/v1/play-store-shop-release1";
        public const ProductType PRODUCT_TYPE = ProductType.Consumable;
    }
}
