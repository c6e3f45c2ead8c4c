/*
 * Shows a purchase dialog for one avatar and moves it through two states on bus commands. The show
 * command stores the model and compares the logged-in child's total_coins with the avatar's cost.
 * It then shows either a progress bar toward that cost or a Buy button. The buy confirmation
 * command switches the dialog to a bought state with a profile button and publishes the stored
 * model as bought. Closing hides only holderBody, so the stored model stays in place.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;
using Fenremex.Core.Network;
using Fenremex.App.UI;
using Fenremex.App.User;
using Fenremex.App.GoodieShop;
using Fenremex.App.AvatarShop.Models;
using Fenremex.App.AvatarShop.AvatarItemComponent;

namespace Fenremex.App.AvatarShop
{
    public class AvatarBuyDialoguePopup : MonoBehaviourV2
    {
        [Inject]
        Babel babel;
        [InjectComponent("lblDescription")]
        Text lblDescription;
        [InjectComponent("btnGoProfile")]
        ActionButton btnGoProfile;
		[InjectComponent("progressBar")]
		ProgressBar progressBar;
		[InjectComponent("btnClose")]
		CommandButton btnClose;
        [InjectComponent("avatarItem")]
        AvatarItem avatarItem;

        public SkinModel progressSkin;
        public GameObject holderProgress;
        public GameObject holderBottomButton;
        public GameObject holderBody;
        public Animator animator;

        private AvatarItemModel avatarItemModel;
        [Inject] private ShopManager shopManager;

        /// <summary>
        /// Returns the share of the cost the child already holds. For example, 150 coins against a
        /// cost of 200 gives 0.75, and 1 or more means the child can afford it. The cast to float
        /// avoids integer division, which would give 0 for any shortfall.
        /// </summary>
        float GetCurrentProgress(BaseUser user, AvatarItemModel model)
        {
            return (float)user.total_coins / model.cost;
        }

        protected override void AfterAwake()
        {
            btnClose.command = "cmd://goodie-shop/avatar/buy-dialogue/close";
            btnClose.audioClipName = "sfx://button/backward";
        }

        [ZeroQ.Subscribe("cmd://goodie-shop/avatar/buy-dialogue/close")]
        public void OnButtonClose()
        {
            SetActiveSelf(false);
        }

        [ZeroQ.Subscribe("cmd://goodie-shop/avatar/buy-dialogue/show")]
        public void ApplyModel(AvatarItemModel model)
        {
            AnimateSelf();

            SetActiveSelf(true);

            avatarItemModel = model;
            // True when progress is below 1, that is, when the child cannot yet afford the avatar.
            // With 150 coins and cost 200 it is true; with 200 coins it is false. It picks the
            // progress branch and decides which holder is shown at the end.
            bool hasEnoughCoinsToBuyAvatar = GetCurrentProgress(shopManager.LoggedInChild, avatarItemModel) < 1f;
            // These flags are set before rendering: the cost counter is shown, and the tile's own
            // button is disabled inside the dialog.
            avatarItemModel.HasCoins = true;
            avatarItemModel.IsClickable = false;
            avatarItem.ApplyModel(avatarItemModel);

            if(hasEnoughCoinsToBuyAvatar)
            {
                SetupDescriptionTextProperties(
                    babel.GetText("You don't have enough coins yet to buy this avatar.")
                );

                progressBar.ApplyModel(
                    new ProgressBarModel()
                    {
                        skin = this.progressSkin,
                        progress = GetCurrentProgress(shopManager.LoggedInChild, avatarItemModel)
                    }
                );            
            }
            else
            {
                SetupDescriptionTextProperties(
                    babel.GetText("Are you sure you want to buy this avatar?")
                );

                // Only this branch rebinds btnGoProfile. In the progress branch the button keeps
                // its previous model, but its holder is hidden below.
                btnGoProfile.ApplyModel(
                    new ButtonModel()
                    {
                        text = babel.GetText("Buy"),
                        command = "cmd://goodie-shop/avatar/buy-dialogue/buy/click",
                        source = avatarItemModel
                    }
                );
            }

            //No tiene monedas
            this.holderProgress.SetActive(hasEnoughCoinsToBuyAvatar);
            this.holderBottomButton.SetActive(!hasEnoughCoinsToBuyAvatar);
        }

        void SetupDescriptionTextProperties(string message)
        {
            lblDescription.resizeTextForBestFit = true;
            lblDescription.alignment = TextAnchor.MiddleCenter;
            lblDescription.text = message;
        }

        // Details confirmation

        [ZeroQ.Subscribe("cmd://goodie-shop/avatar/buy-dialogue/buy/confirmation")]
        public void OnBuyConfirmationClick(AvatarBuyConfirmationModel model)
        {
            // The bought state is applied before publishing, so the model sent as bought already
            // has HasCoins cleared. That model is still the one stored by the last show command.
            ApplyModelBuyConfirmation(model);
            AnimateSelf();
            bus.Publish("cmd://goodie-shop/avatar/bought", avatarItemModel);
        }

        void AnimateSelf()
        {
            animator.Play("PauseScreenAnim");
        }

        void ApplyModelBuyConfirmation(AvatarBuyConfirmationModel model)
        {
            // The progress holder is hidden, but holderBottomButton keeps the state ApplyModel
            // gave it. The same button is reused for profile navigation.
            holderProgress.SetActive(false);

            SetupDescriptionTextProperties(model.message);

            avatarItemModel.HasCoins = false;
            avatarItem.ApplyModel(avatarItemModel);

            btnGoProfile.ApplyModel(
                new ButtonModel()
                {
                    text = babel.GetText("Go to your profile"),
                    command = "cmd://goodie-shop/avatar/buy-dialogue/go-profile/click"
                }
            );
        }

        [ZeroQ.Subscribe("cmd://goodie-shop/avatar/buy-dialogue/go-profile/click")]
        public void OnGoToProfileButtonClick()
        {
            bus.Publish("cmd://navigation/menu");
        }

        public void SetActiveSelf(bool isActive)
        {
            this.holderBody.gameObject.SetActive(isActive);
        }
    }
}
