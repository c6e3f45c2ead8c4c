/*
 * Hosts the avatar collection screen. It localizes the header, binds the back button to the leave
 * signal for changing avatars, and applies a confirmed avatar change to the logged-in child.
 */
using Fenremex.App.AvatarShop.Models;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.GoodieShop;
using Fenremex.App.UI;

using UnityEngine.UI;
using System;
using UnityEngine;

namespace Fenremex.App.AvatarShop
{
    public class ChangeAvatarScreen : MonoBehaviourV2
    {
        [Inject] Babel babel;

        [InjectComponent("txtHeaderTitle")]
        Text txtHeaderTitle;

        [InjectComponent("btnBack")]
		ActionButton btnBack;

        [InjectComponent("avatarGrid")]
        AvatarChangeGrid avatarGrid;

        [Inject] ShopManager shopManager;

        [Inject] AvatarChangeManager changeAvatarManager;


        protected override void OnEnable()
        {
            txtHeaderTitle.text = babel.GetText("Your collection");
            btnBack.ApplyModel(new ButtonModel() { command = SignalsGoodieShop.cmd_ChangeAvatar_Leave });
            base.OnEnable();
        }

        [ZeroQ.Subscribe("cmd://avatar-change/avatar/confirmation")]
        public void OnAvatarChangeConfirmation(AvatarItemModel model)
        {
            // The sprite and the image URL are both copied onto the logged-in child so that views
            // reading either one agree. The user-data change is published before the command that
            // leaves this screen.
            this.shopManager.LoggedInChild.avatar_url_sprite = model.Sprite;
            this.shopManager.LoggedInChild.avatar_url = model.image_url;

            bus.Publish("model://current/user/data/change", this.shopManager.LoggedInChild);
            bus.Publish("cmd://avatar/avatarchange/leave");
        }
    }

}
