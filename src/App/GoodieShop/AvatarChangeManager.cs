/*
 * Loads the avatars the current user has collected when the change-avatar screen opens, fills in
 * their images one page at a time, and posts an avatar change when an item is clicked. The show
 * signal clears the stored model and sends a GET. The response is deserialized, kept in
 * avatarCollectedModel and published as a list for the screen. Paging commands then download that
 * page's images and, once the batch finishes, send a delayed UI reset carrying the same page
 * model. Both the paging handler and the click handler read avatarCollectedModel, so they depend
 * on a list response having arrived after the last show signal.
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
using System.Linq;
using UnityEngine;
namespace Fenremex.App.GoodieShop
{
    [Singleton]
    public class AvatarChangeManager : BaseAPIManager
    {
        /// <summary>
        /// Fields are assigned before bus.Register, so any Subscribe handler reached through the
        /// bus finds bus and modelizer already set.
        /// </summary>
        [Inject]
        public AvatarChangeManager(Bus bus, [Inject("SafestOAuth2")] IApiService apiService,
            [Inject("ImageCache20")] IImageDownloader imageDownloader, [Inject] IModelizer modelizer,
            ScreenHUD screenHUD)
            : base(screenHUD, apiService, imageDownloader, null)
        {
            this.bus = bus;
            this.modelizer = modelizer;
            bus.Register(this);
        }

        Bus bus;
        IModelizer modelizer;
        /// <summary>
        /// Null from each show signal until the list response arrives, and also before the first
        /// show.
        /// </summary>
        private AvatarCollectedModel avatarCollectedModel;

        [Inject]
        IUserManager userManager;

        #region Subscribe, Command methods

        [Subscribe(SignalsGoodieShop.model_ChangeAvatar_Show)]
        public void WhenCurrentUserChanged()
        {
            // Dropping the old model first means an earlier user's list is not paged or used for
            // changes while the new request is pending.
            avatarCollectedModel = null;
            GetAvatars();
        }

        #endregion

        #region API Requests

        void GetAvatars()
        {
            GETRequest request = new GETRequest()
            {
                transactionID = "transaction://avatar-shop/collected/get-avatars",
                href = "/v2/avatar-shop/collected",
                onSuccess = OnAvatarsListRecieved
            };
            GET(request);

        }

        #endregion

        #region Responses from api requests
        void OnAvatarsListRecieved(JsonObject res)
        {
            this.avatarCollectedModel = SimpleJSON.DeserializeObject<AvatarCollectedModel>(res);

            List<AvatarItemModel> avatarOrder = avatarCollectedModel.avatars.ToList<AvatarItemModel>();
            avatarCollectedModel.avatars = avatarOrder.ToArray();

            // Subscribers receive a new list built from the array, not the model's array itself.
            bus.Publish(SignalsGoodieShop.model_Screen_Change_Avatars_Ready, avatarCollectedModel.avatars.ToList<AvatarItemModel>());
        }
        #endregion

        #region Subscribe, Command methods

        /// <summary>
        /// Called when paging
        /// </summary>
        /// <param name="model">Grid reset model.</param>
        [Subscribe(SignalsGoodieShop.cmd_Avatar_Change_Grid_Content_Data_Reset)]
        public void AvatarGridContentReset(GridResetModel model)
        {
            // This transaction is ended only inside the batch callback, so it stays open for the
            // whole download.
            screenHUD.BeginTransaction("transaction://avatar/avatar-change");
            List<string> urlListToDownload = new List<string>();

            // Covers indexes IndexStart up to IndexStart + ItemsPerPage - 1; with IndexStart 6 and
            // ItemsPerPage 3 that is 6, 7 and 8, and every index must exist in avatars or the
            // access throws.
            for (int i = model.IndexStart; i < model.IndexStart + model.ItemsPerPage; i++)
            {
                urlListToDownload.Add(avatarCollectedModel.avatars[i].image_url);
            }

            var batch = new Batch(urlListToDownload.ToArray(),
                () =>
                {
                    for (int i = model.IndexStart; i < model.IndexStart + model.ItemsPerPage; i++)
                    {
                        // Sprites are read from the downloader's cache by URL, which works because
                        // the batch for these same URLs has just completed.
                        avatarCollectedModel.avatars[i].Sprite = imageDownloader.GetImage(avatarCollectedModel.avatars[i].image_url);

                    }

                    screenHUD.EndTransaction("transaction://avatar/avatar-change");
                    // Sends the same GridResetModel on, so the grid redraws exactly the page range
                    // whose sprites were just set.
                    bus.DelayedPublish(SignalsGoodieShop.cmd_Avatar_Change_Grid_Content_UI_Reset, model);
                });
            this.imageDownloader.Download(batch);
        
        }

        #endregion

        [Subscribe(SignalsGoodieShop.cmd_Avatar_Change_Avatar_Item_Click)]
        public void OnBuyButtonClick(AvatarItemModel avatarItemModel)
        {
            WWWForm form = new WWWForm();
            // The child id comes from the logged-in user, so a user must be logged in when an item
            // is clicked.
            form.AddField("child_id", userManager.LoggedinUser.id);
            form.AddField("avatar_preset_id", avatarItemModel.id);

            // The target URL comes from the change action in the stored list response, so this
            // needs avatarCollectedModel to be non-null.
            this.apiService.POST(this.avatarCollectedModel.actions.change.href, form,
                (jsonObj) =>
                {
                    AvatarChangeConfirmationModel model = SimpleJSON.DeserializeObject<AvatarChangeConfirmationModel>(jsonObj);
                    // The confirmation carries the clicked AvatarItemModel, not the model
                    // deserialized from the response.
                    bus.Publish(SignalsGoodieShop.cmd_Avatar_Change_Confirmation, avatarItemModel);
                },
                null
            );
        }
    }
}
