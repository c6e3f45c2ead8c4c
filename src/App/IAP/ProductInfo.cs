/*
 * Describes one shop product; every field comes from the catalogue JSON except price, which
 * ExternalShopManager sets from the store's localized price after initialization.
 */
using System;
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using SimpleJson;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.i18n;

namespace Fenremex.App.IAP
{
    [Serializable]
    public class ProductInfo
    {
        public string name;
        public string duration_text;
        public bool is_auto_renew;
        public string product_id;
        public string status_text;
        public string store_name;
        public string subscription_type;
        public string price;
    }
}
