/*
 * Test screen that, after injection, gives each of three injected UserAvatar components the sprite
 * at the matching index of dataSet.avatarItems.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.App.UI;
using Fenremex.Core.Logging;

namespace Fenremex.TDD.UX
{
    public class ux_Avatar : MonoBehaviourV2
    {
        public UserAvatarModelSet dataSet;

        [InjectComponent("avatar1")]
        UserAvatar _avatar1;
        [InjectComponent("avatar2")]
        UserAvatar _avatar2;
        [InjectComponent("avatar3")]
        UserAvatar _avatar3;

        protected override void AfterAwake()
        {
            logger.Debug("---Start");
            UserAvatar[] avatars = { _avatar1, _avatar2, _avatar3 };

            // Index i pairs avatar1 to avatar3 with items 0 to 2, so dataSet must hold at least
            // three items.
            for (var i = 0; i < avatars.Length; i++)
            {
                var cur = avatars[i];
                cur.ApplyModel(dataSet.avatarItems[i].sprite);
            }
        }
        
    }
}
