/*
 * Fills a locked-mission screen with a localized title, description and a Continue button that
 * sends cmd_MissionLocked_Buy, and recolours its background and icon from the current mission.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;
using Fenremex.App.Mission;

namespace Fenremex.App.IAP
{
    public class MissionLockedScreen:MonoBehaviourV2
    {
        [Inject]
        private Babel babel;

        [InjectComponent("headerTitle")]
        private UnityEngine.UI.Text headerTitle;

		[InjectComponent("description")]
		private UnityEngine.UI.Text description;
        
		[InjectComponent("buyButton")]
		private ActionButton buyButton;

        /// <summary>
        /// Public fields, so they are assigned in the scene rather than found by name like the
        /// injected texts.
        /// </summary>
        public Image background;
        public Image missionIcon;

        /// <summary>
        /// The texts are looked up by their English source strings, and the button command is fixed
        /// once, when the screen wakes.
        /// </summary>
        protected override void AfterAwake()
        {
            headerTitle.text = babel.GetText("Join the Fenremex family!");

            description.text = babel.GetText("With a guest account, you can play a limited number of missions. To play all available content, you need a membership.");

            buyButton.ApplyModel(new ButtonModel() {
                command = IAPSignals.cmd_MissionLocked_Buy,
                text = babel.GetText("Continue"),
            });
        }

        /// <summary>
        /// Runs on each current-mission update: the background takes the panel colour from the
        /// mission's skin, and the icon takes the mission's sprite.
        /// </summary>
        [Subscribe("model://current/mission")]
        public void WhenSkinChanged(MissionItemModel model)
        {
            background.color = model.skin.panel;
            missionIcon.sprite = model.image_url_sprite;
        }
    }
}
