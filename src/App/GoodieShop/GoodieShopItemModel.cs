/*
 * Plain data for one goodie shop item. GoodieShopItem reads its cost, formatted cost, title,
 * description and the already loaded image sprite.
 */
using UnityEngine;

namespace Fenremex.App.GoodieShop
{
    public class GoodieShopItemModel
    {
        public bool can_order;
        public float cost;
        public string cta_buy;
        public string description;
        public string formatted_cost;
        public string web_url;
        public string id;
        public string image_url;
        public Sprite image;
        public string title;
        public string type;
    }
}
