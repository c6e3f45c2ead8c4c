/*
 * Test scene for the avatar profile component. After awake it passes the first sprite of imagesSet
 * and a fixed display name, so imagesSet needs at least one avatar item.
 */
using Fenremex.App.AvatarShop.AvatarItemComponent;
using Fenremex.App.AvatarShop.Models;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Serializing;
using Fenremex.TDD;
using UnityEngine;

namespace Fenremex.App.AvatarShop.Example {
    public class ux_AvatarItemProfile : MonoBehaviourV2 {
        [InjectComponent("avatar")]
        AvatarItemProfile avatarItemProfile;
        public UserAvatarModelSet imagesSet;
       
        protected override void AfterAwake() {
            avatarItemProfile.ApplyModel(imagesSet.avatarItems[0].sprite,"Sample Child");
        }
    }
}
