/*
 * Component test for one goodie shop tile. It logs in a fixed test user when the login manager is
 * ready. When the user changes, it downloads the stored model's image through the shared 20-entry
 * image cache, then puts the sprite on the model and applies it to the tile. It relies on
 * ApplyModel having stored a model before the user-changed message arrives.
 */
using Fenremex.App.GoodieShop;
using Fenremex.App.Login;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using Fenremex.TDD.UX;
using Fenremex.Core.IOC;

namespace Fenremex.TDD.UX {
    public class ux_GoodieShopItem : ComponentTester<GoodieShopItemModel> {

        [InjectComponent("prefab_GoodieShop_Item")]
        GoodieShopItem goodieItem;

        [Inject("ImageCache20")]
        IImageDownloader imageDownloader;

        GoodieShopItemModel model;

        [Inject]
        Fenremex.App.Login.LoginManager loginManager;

        #region TestCaseURL
        protected override string TestCaseURL {
            get {
                return "/goodie-shop/goodie-item";
            }
        }
        #endregion

        #region LoginManager
        [Subscribe("model://login-manager/updated")]
        public void LoginManagerReady() {
            loginManager.LoginUser("demo-child", "<password>");
        }
        #endregion

        #region UserChanged
        [Subscribe("model://current/user/changed")]
        public void UserChanged() {
            // A one-URL batch; the callback fires when the download completes.
            var batch = new Batch(new[] { model.image_url }, OnImageDownloadCompleted);
            imageDownloader.Download(batch);
        }
        #endregion

        private void ApplyModel(GoodieShopItemModel model) {
            this.model = model;
        }

        private void OnImageDownloadCompleted() {
            // The sprite is read back from the cache by URL, so the tile receives the model with
            // its image already filled in.
            model.image = imageDownloader.GetImage(model.image_url);
            goodieItem.ApplyModel(model);
        }
    }
}
