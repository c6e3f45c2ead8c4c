/*
 * Fetches the avatars still to collect and the goodie list when the shop opens, loads images page
 * by page for both grids, posts avatar purchases and flushes the goodie image downloader when the
 * shop is left. PullData resets both data sets and sends two separate GETs, and each response
 * publishes its own ready signal. Each paging handler sets the previous range's images to null,
 * downloads the new page, then in the batch callback assigns images, ends its transaction,
 * publishes a delayed UI reset and unloads unused assets. Avatar images go through the
 * ImageCache20 downloader and goodie images through the ImageCache10 one.
 */
using SimpleJson;
using Fenremex.App.AvatarShop.Models;
using Fenremex.App.UI;
using Fenremex.App.User;
using Fenremex.Core.IOC;
using Fenremex.Core.Modelize;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using System.Collections.Generic;
using UnityEngine;
namespace Fenremex.App.GoodieShop
{
    [Singleton]
    public class ShopManager : BaseAPIManager
    {
        [Inject]
        public ShopManager(Bus bus, [Inject("SafestOAuth2")] IApiService apiService,
            [Inject("ImageCache20")] IImageDownloader imageDownloader, [Inject("ImageCache10")] IImageDownloader smallImageDownloader, [Inject] IModelizer modelizer,
            [Inject] AvatarToCollectModel avatarToCollectModel, ScreenHUD screenHUD)
            : base(screenHUD, apiService, imageDownloader, null)
        {
            this.bus = bus;
            this.modelizer = modelizer;
            // Starts with the injected model; PullData later sets it to null and the avatar list
            // response replaces it.
            AvatarToCollectModel = avatarToCollectModel;
            this.smallImageDownloader = smallImageDownloader;
            bus.Register(this);
        }

        Bus bus;
        IModelizer modelizer;

        public AvatarToCollectModel AvatarToCollectModel { get; private set; }
        ApiAction buyAction;
        private IImageDownloader smallImageDownloader;

        [Inject]
        IUserManager userManager;
        /// <summary>
        /// Reads the user manager on each access, so it always reflects the currently logged-in
        /// user.
        /// </summary>
        public BaseUser LoggedInChild
        {
            get
            {
                return userManager.LoggedinUser;
            }
        }

        #region Subscribe, Command methods

        [Subscribe(SignalsGoodieShop.model_Shop_Show)]
        public void WhenShopShow()
        {
            PullData();
        }

        /// <summary>
        /// Filled by the goodies response and indexed directly by GoodieGridContentReset, so paging
        /// indexes must stay within its count.
        /// </summary>
        List<GoodieShopItemModel> goodies = new List<GoodieShopItemModel>();

        /// <summary>
        /// Pulls the data from server.
        /// </summary>
        public void PullData()
        {
            // Both caches are reset before either request is sent, so paging in the meantime meets
            // an empty goodies list or a null avatar model.
            goodies.Clear();
            AvatarToCollectModel = null;
            
            GetAvatars();
            GetGoodies();
        }

        #endregion

        #region API Requests

        void GetAvatars()
        {
            GETRequest request = new GETRequest()
            {
                transactionID = "transaction://avatar-shop/tocollect/get-avatars",
                href = "/v2/avatar-shop/tocollect",
                onSuccess = OnAvatarsListRecieved
            };
            GET(request);

        }

        void GetGoodies()
        {
            GETRequest request = new GETRequest()
            {
                transactionID = "transaction://goodie-shop/get-goodies",
                href = "/v2/gift-shop",
                onSuccess = OnGoodiesListRecieved
            };
            
            GET(request);

        }

        #endregion

        #region Responses from api requests
        void OnGoodiesListRecieved(JsonObject res)
        {
            var goodies = (JsonArray)res["goodies"];
            
            // Items are added from last to first and then reversed, so after a fresh PullData the
            // list is in JSON order; JSON [a, b, c] is added as c, b, a and becomes a, b, c.
            for( int j = goodies.Count-1; j >= 0; j--)
            {
                var goody = goodies[j];
                var item = this.modelizer.Modelize<GoodieShopItemModel>((JsonObject)goody);
                this.goodies.Add(item);
            }
            this.goodies.Reverse();

            // Publishes an array copy, so the grid holds its own array while this list stays in
            // the manager.
            bus.Publish(SignalsGoodieShop.model_Screen_Shop_Goodies_Ready, this.goodies.ToArray());
        }

        void OnAvatarsListRecieved(JsonObject res)
        {
            // The ready signal carries no payload; subscribers read the AvatarToCollectModel
            // property that was just replaced.
            this.AvatarToCollectModel = SimpleJSON.DeserializeObject<AvatarToCollectModel>(res);
            bus.Publish(SignalsGoodieShop.model_Screen_Shop_Avatars_Ready);
        }
        #endregion

        #region Subscribe, Command methods

        /// <summary>
        /// Called when paging
        /// </summary>
        /// <param name="model">Grid reset model.</param>
        [Subscribe(SignalsGoodieShop.cmd_Avatar_Shop_Grid_Content_Data_Reset)]
        public void AvatarGridContentReset(GridResetModel model)
        {
            screenHUD.BeginTransaction("transaction://avatar-shop/grid/content/reset");

            // With IndexStart 3, ItemsPerPage 3 and IndexPrevious 0, l is 0 and k is 2, so sprites
            // 0 to 2 are set to null before 3 to 5 are fetched.
            int l = Mathf.Min(model.IndexStart + model.ItemsPerPage, model.IndexPrevious);
            int k = Mathf.Max(model.IndexStart - 1, model.IndexPrevious);

            for (int i = l; i <= k; i++)
            {
                // Dropping these sprite references lets the later Resources.UnloadUnusedAssets
                // call free them.
                AvatarToCollectModel.avatars[i].Sprite = null;
            }

            List<string> urlListToDownload = new List<string>();
            for (int i = model.IndexStart; i < model.IndexStart + model.ItemsPerPage; i++)
            {
                urlListToDownload.Add(AvatarToCollectModel.avatars[i].image_url);
            }

            var batch = new Batch(urlListToDownload.ToArray(),
                () =>
                {
                    for (int i = model.IndexStart; i < model.IndexStart + model.ItemsPerPage; i++)
                    {
                        AvatarToCollectModel.avatars[i].Sprite = imageDownloader.GetImage(AvatarToCollectModel.avatars[i].image_url);
                    }

                    screenHUD.EndTransaction("transaction://avatar-shop/grid/content/reset");
                    bus.DelayedPublish(SignalsGoodieShop.cmd_Avatar_Shop_Grid_Content_UI_Reset, model);
                    // Runs after the new sprites are assigned, so only images no longer referenced
                    // can be unloaded.
                    Resources.UnloadUnusedAssets();
                });
            this.imageDownloader.Download(batch);
        }

        #endregion

        [Subscribe(SignalsGoodieShop.cmd_Avatar_Buy_Dialogue_Popup_Buy_Click)]
        public void OnBuyButtonClick(AvatarItemModel avatarItemModel)
        {
            WWWForm form = new WWWForm();
            form.AddField("avatar_preset_id", avatarItemModel.id);
            
            // The buy URL comes from the stored list response, so this needs AvatarToCollectModel
            // to be non-null.
            this.apiService.POST(this.AvatarToCollectModel.actions.buy.href, form,
                (jsonObj) =>
                {
                    lh.Debug("An avatar={0} has been bought!", avatarItemModel.id);

                    AvatarBuyConfirmationModel model = SimpleJSON.DeserializeObject<AvatarBuyConfirmationModel>(jsonObj);
                    // Unlike the avatar change flow, the confirmation carries the model
                    // deserialized from the response.
                    bus.Publish(SignalsGoodieShop.cmd_Avatar_Buy_Dialogue_Popup_Buy_Confirmation, model);
                },
                null
            );
        }

        /// <summary>
        /// Called when paging
        /// </summary>
        /// <param name="model">Grid reset model.</param>
        [Subscribe(SignalsGoodieShop.cmd_Goodie_Grid_Content_Data_Reset)]
        public void GoodieGridContentReset(GridResetModel model)
        {
            screenHUD.BeginTransaction("transaction://goodie-shop/grid/content/reset");

            // Uses the same range rule as the avatar grid, here clearing the goodies' image field.
            int l = Mathf.Min(model.IndexStart + model.ItemsPerPage, model.IndexPrevious);
            int k = Mathf.Max(model.IndexStart - 1, model.IndexPrevious);

            for (int i = l; i <= k; i++)
            {
                goodies[i].image = null;
            }

            var urlListToDownload = new List<string>();
            for (int i = model.IndexStart; i < model.IndexStart + model.ItemsPerPage; i++)
            {
                urlListToDownload.Add(goodies[i].image_url);
            }
            var batch = new Batch(urlListToDownload.ToArray(),
                () =>
                {
                    for (int i = model.IndexStart; i < model.IndexStart + model.ItemsPerPage; i++)
                    {
                        // Images are read from smallImageDownloader, the same downloader that
                        // loads the batch below; reading from the other cache would miss them.
                        goodies[i].image = smallImageDownloader.GetImage(goodies[i].image_url);
                    }
                    screenHUD.EndTransaction("transaction://goodie-shop/grid/content/reset");
                    bus.DelayedPublish(SignalsGoodieShop.cmd_Goodie_Grid_Content_UI_Reset, model);
                    Resources.UnloadUnusedAssets();
                });
            this.smallImageDownloader.Download(batch);
        }
		
		[Subscribe(SignalsGoodieShop.cmd_Shop_Leave)]
		public void OnShopLeave()
		{
			// Only the goodie image downloader is flushed here; the avatar downloader is left as
			// it is.
			this.smallImageDownloader.Flush ();
		}
    }
}
