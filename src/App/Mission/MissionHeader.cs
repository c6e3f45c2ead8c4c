/*
 * Top bar shown while a mission is played. AfterAwake resets the coin text, applies the inspector
 * skin and binds the close and pause buttons to their commands. ApplyModel then updates the
 * progress bar and coin count from each MissionProgressState. Bus messages from the lane chooser
 * toggle the foreshadowing object, swap the close button for pause while the chooser is open, and
 * swap back when it moves on to the next question.
 */
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.Network;
using Fenremex.Core.Utils.Duration;
using Fenremex.Core.i18n;
using Fenremex.App.User;
using Fenremex.App.UI;

namespace Fenremex.App.Mission
{
    public class MissionHeader : MonoBehaviourV2
    {
        [InjectComponent("closeButton")]
        private     CommandButton               closeButton;

        [InjectComponent("pauseButton")]
        private     CommandButton               pauseButton;
        
        [InjectComponent("progressBar")]
        private     ProgressBar                 progressBar;

        [InjectComponent("coinAmount")]
        private     Text                        coinAmount;

        public      SkinModel                   skinModel;
        public      Image                       background;
        public      GameObject                  ThreeWayForeShadowing;

        protected override void AfterAwake()
        {
            coinAmount.text = "0";
            coinAmount.alignment = TextAnchor.MiddleCenter;
            // Lets the coin text shrink to fit larger totals.
            coinAmount.resizeTextForBestFit = true;
            // skinModel is the inspector value and must be set, since ApplySkin reads its panel
            // colour.
            ApplySkin(skinModel);

            closeButton.command = "cmd://navigation/close";
            pauseButton.command = "cmd://mission-header/pause";
        }    

        public void ApplyModel(MissionProgressState progress)
        {
            var progressBarModel = new ProgressBarModel(progress.percent_completed_ratio, null);
            this.progressBar.ApplyModel_ProgressOnly(progressBarModel);
            // formatted_coins is plain integer text, e.g. 125 shows as "125".
            this.coinAmount.text = progress.formatted_coins;
        }

        [Subscribe("cmd://lane-chooser/shadow")]
        public void SetShadowingStatus(LaneChooserModel model)
        {
            // Shows the foreshadowing while the model says a lane chooser is coming and hides it
            // otherwise, so a blank model hides it.
            this.ThreeWayForeShadowing.SetActive (model.will_lane_chooser);
        }

        public void ApplySkin(SkinModel skin)
        {
            progressBar.ApplySkin(skin);
            background.color = skin.panel;
        }

        [Subscribe("cmd://lane-chooser/show")]
        public void OnLaneChooserShow()
        {
            ToggleClosePause(false);
        }

        [Subscribe("cmd://lane-chooser/next")]
        public void OnLaneChooserNextQuestion()
        {
            ToggleClosePause(true);
        }

        /// <summary>
        /// Close and pause share a spot: during the lane chooser only pause shows, otherwise only
        /// close. The parents are switched so each button's frame goes with it.
        /// </summary>
        private void ToggleClosePause(bool isClose)
        {
            closeButton.gameObject.transform.parent.gameObject.SetActive(isClose);
            pauseButton.gameObject.transform.parent.gameObject.SetActive(!isClose);
        }
    }
}
