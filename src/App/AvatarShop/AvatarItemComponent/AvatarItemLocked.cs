/*
 * Fills the locked avatar view with a fixed locked sprite and a gray label naming the level
 * required to unlock it.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;
using Fenremex.App.UI;
using Fenremex.App.AvatarShop.Models;

namespace Fenremex.App.AvatarShop.AvatarItemComponent
{
    public class AvatarItemLocked : MonoBehaviourV2
    {
        public Sprite lockedSprite;
        public Image imageAvatar;
        [Inject]Babel babel;

        [InjectComponent("txtName")]
        Text txtName;

        public void ApplyModel(AvatarItemModel model)
        {
            this.imageAvatar.sprite = lockedSprite;
            string level = babel.GetText("Level");
            // Joins the localized word with required_level; for example, a required_level of "5"
            // gives the word followed by 5.
            txtName.text = string.Format("{0} {1}", level, model.required_level);
            txtName.color = Color.gray;
            txtName.alignment = TextAnchor.MiddleCenter;
            txtName.resizeTextForBestFit = true;
            txtName.resizeTextMaxSize = 60;
        }
    }
}
