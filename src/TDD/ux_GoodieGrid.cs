/*
 * Drives GoodieGrid from a test case. The goodies array in the loaded JSON is turned into
 * GoodieShopItemModel items, every image is downloaded in one batch, and the full list is
 * published on the same ready signal that ShopManager uses. Unlike ShopManager, it loads all
 * images at once rather than one page, through the ImageCache20 downloader.
 */
using SimpleJson;
using Fenremex.App.GoodieShop;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.Modelize;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using System.Collections.Generic;
using Fenremex.Core.Health;
using Fenremex.App;
using Fenremex.App.AvatarShop.Models;
using Fenremex.App.AvatarShop.AvatarItemComponent;
using System.Linq;
using UnityEngine;
using Fenremex.App.User;
namespace Fenremex.TDD
{

    /// <summary>
    /// GoodieGrid.cs has SubscribeAttribute on ApplyModel.
    /// The goodies list of the test case is modelized into GoodieShopItemModel items,
    /// their images are downloaded and the items are published to the grid.
    /// </summary>
    public class ux_GoodieGrid : ComponentTester<JsonObject>
    {
        [InjectComponent("goodieGrid")]
        GoodieGrid avatarGrid;

        [Inject("ImageCache20")]
        IImageDownloader imageDownloader;

        [Inject]
        private IModelizer modelizer;

        protected override string TestCaseURL
        {
            get
            {
                return "/goodie-shop/goodies-list";
            }
        }


        List<GoodieShopItemModel> items = new List<GoodieShopItemModel>();

        private void ApplyModel(JsonObject model)
        {
            // Both the item list and the modelizer's cache for this type are cleared first, so a
            // repeated test run starts from empty.
            this.items.Clear();
            this.modelizer.FlushCache<GoodieShopItemModel>();

            // The test case JSON must have a "goodies" array of objects, or the casts throw.
            var goodies = (JsonArray)model["goodies"];
            var urlListToDownload = new List<string>();

            foreach (var jsonObject in goodies)
            {
                JsonObject goody = (JsonObject)jsonObject;
                var item = this.modelizer.Modelize<GoodieShopItemModel>(goody);
                urlListToDownload.Add(item.image_url);
                items.Add(item);
            }
            // The callback runs once for the whole batch, after every listed image has been
            // downloaded.
            var batch = new Batch(urlListToDownload.ToArray(), OnImageDownloadCompleted);
            this.imageDownloader.Download(batch);
        }

        private void OnImageDownloadCompleted()
        {
            foreach (var item in items)
            {
                // Reads each image from the same downloader that loaded the batch, matching by
                // URL.
                item.image = imageDownloader.GetImage(item.image_url);
            }
            bus.Publish(SignalsGoodieShop.model_Screen_Shop_Goodies_Ready, items.ToArray());
        }
    }
}
