/*
 * Shows an unlocked avatar's sprite and, only when the model's HasCoins is set, its formatted cost
 * in a coin counter.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;
using Fenremex.App.UI;
using Fenremex.App.AvatarShop.Models;
using Fenremex.App.AvatarShop.AvatarItemComponent;

namespace Fenremex.App.AvatarShop.AvatarItemComponent
{
    public class AvatarItemUnlocked : MonoBehaviourV2
    {
        [InjectComponent("coinsCounter")]
        GenericCoinsCounter coinsCounter;

        public Image ImageAvatar;

        public VerticalLayoutGroup verticalLayoutGroup;

        public void ApplyModel(AvatarItemModel model)
        {
            ImageAvatar.sprite = model.Sprite;

            if (model.HasCoins)
                coinsCounter.ApplyModel(model.formatted_cost.ToString());

            // A spacing of 85 leaves room for the counter. Without the counter the spacing drops
            // to 0, and the counter's old text stays hidden.
            verticalLayoutGroup.spacing = !model.HasCoins ? 0 : 85;
            coinsCounter.gameObject.SetActive(model.HasCoins);
        }
    }
}
