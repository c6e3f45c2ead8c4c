/*
 * Tile in the goodie shop with a front face and a flippable description side. ApplyModel fills the
 * titles, image, cost and a localized call-to-action, then computes how far the logged-in child's
 * coins cover the item's cost. Below full coverage the tile shows a progress bar; at or above it,
 * it shows the call-to-action. Every tile's switch button sends the same bus command with its own
 * model as source, and each tile reacts only when that source is its own model. The description
 * starts hidden after awake, on enable and on each ApplyModel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Widget.Characters2D;
using Fenremex.Core.Network;
using Fenremex.App.Question;
using Fenremex.Core.i18n;
using Fenremex.App.UI;
using Fenremex.App.User;
using Fenremex.App.AvatarShop.AvatarItemComponent;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.GoodieShop 
{
	public class GoodieShopItem : MonoBehaviourV2 
    {
        [Inject]
        Babel babel;

        [InjectComponent("titleFront")]
        Text titleFront;

        [InjectComponent("titleBack")]
        Text titleBack;

        [InjectComponent("description")]
        Text description;
        
        [InjectComponent("cta")]
        Text cta;

        [InjectComponent("cost")]
        GenericCoinsCounter cost;

        [InjectComponent("progress")]
        ProgressBar progressBar;

        public ResizeableImage image;
        public Animator animator;
        public OnPointerDownButton switchButton;
        GoodieShopItemModel model;
        public SkinModel progressSkin;

        public GameObject progressHolder;
        public GameObject ctaHolder;
        public GameObject DescriptionGo;
        bool isActiveDescription;

        [Inject]
        ShopManager shopManager;

        /// <summary>
        /// Fraction of the cost covered: 9000 coins against a cost of 40000 gives 0.225, and 50000
        /// against 40000 gives 1.25.
        /// </summary>
        float GetCurrentProgress(BaseUser user, GoodieShopItemModel model) {
            return user.total_coins / model.cost;
        }

        protected override void AfterAwake() {
            isActiveDescription = false;
            cta.alignment = TextAnchor.MiddleCenter;
            description.alignment = TextAnchor.MiddleCenter;
            titleBack.alignment = TextAnchor.MiddleCenter;
            titleFront.alignment = TextAnchor.MiddleCenter;
        }
        /// <summary>
        /// Re-enabling the tile always returns it to the front side, whatever state it was left in.
        /// </summary>
        protected override void OnEnable() {
            base.OnEnable();
            isActiveDescription = false;
            SetDescriptionActiveState(isActiveDescription);
        }

        /// <summary>
        /// Requires shopManager.LoggedInChild to be set, since the buy state is computed from it
        /// immediately.
        /// </summary>
        public void ApplyModel(GoodieShopItemModel model) {
            isActiveDescription = false;
            SetDescriptionActiveState(isActiveDescription);
            this.model = model;
            image.ApplyModel(model.image);
            cost.ApplyModel(model.formatted_cost);
            titleFront.text = model.title;
            titleBack.text = model.title;
            description.text = model.description;
            cta.text = babel.GetText("You have enough coins! Buy this goodie on the website!");
            RefreshItemBuyState(shopManager.LoggedInChild);
        }


        /// <summary>
        /// Can be called again with another user to recompute the bar and the
        /// progress/call-to-action switch against the stored model.
        /// </summary>
        public void RefreshItemBuyState(BaseUser user) {
            float progress = GetCurrentProgress(user, model);
            progressBar.ApplyModel(new ProgressBarModel { skin = progressSkin, progress = progress });
            // The model is the command's source, which lets OnSwitchIconClicked tell which tile
            // was pressed.
            switchButton.ApplyModel(new ButtonModel { command = "cmd://goodie-shop/goodie-tile/switch-clicked", source = model });
            // A progress of exactly 1.0, meaning coins equal to the cost, already counts as
            // affordable.
            if (progress >= 1) {
                progressHolder.SetActive(false);
                ctaHolder.SetActive(true);
            } else {
                progressHolder.SetActive(true);
                ctaHolder.SetActive(false);
            }
        }

        [Subscribe("cmd://goodie-shop/goodie-tile/switch-clicked")]
        public void OnSwitchIconClicked(GoodieShopItemModel model) {
            // A reference comparison: all tiles receive the command, but only the one holding this
            // exact model instance flips.
            if (model == this.model) {
                animator.SetTrigger("switch");
                StartCoroutine(SetDescriptionActiveStateAfterSeconds());
            }
        }
        
        System.Collections.IEnumerator SetDescriptionActiveStateAfterSeconds() {
            // The flag flips before the wait, so a second click during the delay flips it back and
            // the two coroutines settle on the latest value.
            isActiveDescription = !isActiveDescription;
            // Showing the description waits 0.3 seconds after the switch trigger. Hiding uses a
            // zero wait, which still resumes on a later frame.
            float delay = isActiveDescription == true ? 0.3f : 0;
            yield return new WaitForSeconds(delay);
            SetDescriptionActiveState(isActiveDescription);
        }

        
        private void SetDescriptionActiveState(bool isActive) {
            DescriptionGo.SetActive(isActive);
        }
	}
}
