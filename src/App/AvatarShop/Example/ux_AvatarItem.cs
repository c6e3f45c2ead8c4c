/*
 * Test scene for a single avatar tile. Right after awake it applies a hand-built model that is
 * available and not clickable, has coins set, costs 40000 shown as "40.000", and uses the first
 * sprite of imagesSet, which therefore must not be empty.
 */
using Fenremex.App.AvatarShop.AvatarItemComponent;
using Fenremex.App.AvatarShop.Models;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Serializing;
using Fenremex.TDD;
using UnityEngine;
namespace Fenremex.App.AvatarShop.Example {
    public class ux_AvatarItem : MonoBehaviourV2 {
        [InjectComponent("avatar")]
        AvatarItem avatarItem;
        public UserAvatarModelSet imagesSet;

        protected override void AfterAwake() {

            avatarItem.ApplyModel(new AvatarItemModel { Sprite = imagesSet.avatarItems[0].sprite, ButtonModel = new UI.ButtonModel(), HasCoins = true, IsClickable = false, cost = 40000, formatted_cost = "40.000", id = "1", image_url = "image_url", required_level = "1", status = "available", type = "AvatarItem" });
        }
    }
}
