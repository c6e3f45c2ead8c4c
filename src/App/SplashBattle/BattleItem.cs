/*
 * Renders one opponent tile from a BattleItemModel. It shows the avatar, name, description and XP
 * level, a status icon looked up by status name, and the model's cached click button.
 */
using Fenremex.Core.IOC;
using Fenremex.App.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.SplashBattle
{
    using Fenremex.Core.Network;
    using Fenremex.Core.Modelize;
    using Fenremex.Core.ObjectPooling;
    using Fenremex.Core.Requests;

    public class BattleItem : MonoBehaviourV2
    {
        public BattleItemStatusSet statusData;
        [InjectComponent("xpLevel")]
        private Text xpLevel;
        [InjectComponent("avatar")]
        private UserAvatar _avatar;
        [InjectComponent("username")]
        private Text username;
        [InjectComponent("description")]
        private Text description;
        public Image statusImage;
        public SkinnableCommandButton commandButton;

        public void ApplyModel(BattleItemModel model)
        {
            _avatar.ApplyModel(model.avatar_url_sprite); 

            username.text = model.display_name;
            description.text = model.description;
            xpLevel.text = model.xp_level.ToString();

            // The image is re-enabled on every apply, so a tile that showed a challenge item does
            // not stay hidden for the next model. NameToSprite returns null for unknown status
            // names.
            statusImage.enabled = true;
            statusImage.sprite = statusData.NameToSprite(model.status);
            if (model.status == "challenge")
            {
                statusImage.enabled = false;
            }

            commandButton.ApplyModel(model.buttonModel);
        }
    }
}
