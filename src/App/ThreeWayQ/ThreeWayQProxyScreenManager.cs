/*
 * Runs the mission screen around the lane chooser game. On a user change it decides from
 * PlayerPrefs whether to show onboarding. ApplyModelMe resets the coin count, copies the mission
 * model into laneChooserModelState and starts the game through the games bridge. When the game
 * scene loads, the countdown starts and the onboarding flag is published. At game end it publishes
 * stats, shows the veil with its continue button and posts the earned coins to the API.
 * ApplyModelMe must run before WhenGameFinished, because it creates the state object that stage
 * reads.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.App.Mission;
using Fenremex.App.Bridges;
using Fenremex.App.ThreeWayQ.Stats;

namespace Fenremex.App.ThreeWayQ
{
    public class ThreeWayQProxyScreenManager : MonoBehaviourV2, IThreeWayQProxyScreenManager
    {
        //on boarding variables
        private bool shouldShowOnBoarding;
        //end 
        [Inject]
        private IGamesBridge gamesBridge;
        [Inject]
        private MissionProgressManager progressManager;
        [Inject("SafestOAuth2")]
        private Fenremex.Core.Network.IApiService apiService;

        [InjectComponent("veilAndButton")]
        private VeilAndButtonManager veilAndButtonManager;
        [InjectComponent("feedbackScreen")]
        private ThreeWayQFeedback feedbackScreen;

        public Animator CountDownAnimator;
        public Animator BoardingAnimator;

        private int coins;

        private LaneChooserModel laneChooserModelState;

        #region ZeroQ Subscription Methods 
        [ZeroQ.Subscribe("model://current/user/changed")]
        public void WhenUserChanged(Fenremex.App.User.BaseUser user)
        {
            // Reset for each user. The first time, the key is absent, so it is set to 1 and
            // onboarding shows; later it shows only while the stored value is 0, which is never
            // written here.
            shouldShowOnBoarding = false;
            var key = "user_boarding_" + user.id;
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, 1);
                shouldShowOnBoarding = true; // Show boarding the first time you play.
            }
            else
            {
                if (PlayerPrefs.GetInt(key) == 0)
                    shouldShowOnBoarding = true; // Show boarding until users click ok on the boarding for N number of times.
            }
        }

        public void WhenGameFinished()
        {
            // The stats collector and the veil receive the same state object.
            bus.Publish("cmd://3wayq/Stats/collect", laneChooserModelState);
            veilAndButtonManager.ApplyModel(laneChooserModelState); // this will show feedback screen or move to next level
            veilAndButtonManager.gameObject.SetActive(true);

            // Posts the run's coin count as decimal text (e.g. 3 becomes "3") with the token from
            // the model; the success callback only logs, and no failure callback is given.
            WWWForm form = new WWWForm();
            form.AddField("earned_coins", string.Format("{0}", coins));
            form.AddField("token", laneChooserModelState.lane_chooser_coins_token);
            apiService.POST("/v1/game/collect-bonus", form, (resp) => { logger.Info("coins collected success from API"); }, null);
        }

        public void WhenCoinCollected()
        {
            // The per-run count sent at game end; the progress manager is also told about each
            // coin.
            coins++;
            progressManager.Collect3WayQCoin();
        }
        #endregion


        protected override void AfterAwake()
        {

        }

        #region Enable/Disable
        public void OnEnableMe()
        {
            // The veil stays hidden during play and is shown again only in WhenGameFinished.
            veilAndButtonManager.gameObject.SetActive(false);
        }

        public void OnDisableMe()
        {
            gamesBridge.DisableLaneChooser();
        }
        #endregion

        #region On Boarding
        public void SetIsOnBoarding(bool isOnBoarding)
        {
            // The animator is published before the flag, over the same bus.
            bus.Publish("cmd://3wayq/setterOnboardingAnimator", BoardingAnimator);
            bus.Publish("cmd://3wayq/setterIsOnBoarding", isOnBoarding);
        }
        #endregion

        public void ApplyModelMe(object model, MissionContext context)
        {
            LaneChooserModel _model = (LaneChooserModel)model;
            // A new LaneChooserModel is filled through Update rather than keeping the incoming
            // reference.
            laneChooserModelState = new LaneChooserModel();
            laneChooserModelState.Update(_model);
            // Coins are reset here for each game.
            coins = 0; // Reset coins collected when the game starts.

            gamesBridge.PlayLaneChooser();
        }

        #region ProxyScreenRelated
        [ZeroQ.Subscribe("cmd://3wayq/onGameSceneLoaded")]
        public void SetProxyScreenProperties()
        {
            feedbackScreen.gameObject.SetActive(false);
            // The countdown starts only once the game scene reports it has loaded.
            CountDownAnimator.enabled = true; // Now start the boring count down animation.
            // Uses the flag set by the last WhenUserChanged, so the user change must arrive before
            // the scene loads.
            SetIsOnBoarding(shouldShowOnBoarding);
        }

        [ZeroQ.Subscribe("cmd://3wayq/Feedback/Show")]
        public void ShowFeedbackScreen(LaneChooserModel laneChooserModel)
        {
            // The model is applied before the screen becomes visible.
            feedbackScreen.ApplyModel(laneChooserModel);
            feedbackScreen.gameObject.SetActive(true);
        }
        #endregion
    }
}
