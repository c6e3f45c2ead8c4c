using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.App.Mission;

namespace Fenremex.App.ThreeWayQ
{
    public class ThreeWayQProxyScreenTestingManager : MonoBehaviourV2, IThreeWayQProxyScreenManager
    {
        public bool IS_ON_BOARDING;
        public GameObject ThreeWayQPrefab;
        [Inject]
        private MissionProgressManager progressManager;
        public GameObject VeilAndButtonGo;
        //On boarding variables
        public Animator BoardingAnimator;

        private int coins;

        #region ZeroQ Subscription Methods and related
        public void WhenGameFinished()
        {
            // Shows the veil object only; no continue or feedback logic runs here.
            VeilAndButtonGo.SetActive(true);
        }

        public void WhenCoinCollected()
        {
            coins++;
            progressManager.Collect3WayQCoin();
        }
        #endregion

        protected override void AfterAwake()
        {
        }
        void Start()
        {
            // The onboarding animator and flag are published before the lane chooser is asked to
            // show.
            SetIsOnBoarding(IS_ON_BOARDING);
            bus.Publish("cmd://lane-chooser/show");
        }

        #region Enable/Disable

        public void OnEnableMe()
        {
            VeilAndButtonGo.SetActive(false);
        }

        public void OnDisableMe()
        {
        }
        #endregion

        #region On Boarding
        public void SetIsOnBoarding(bool isOnBoarding)
        {
            bus.Publish("cmd://3wayq/setterOnboardingAnimator", BoardingAnimator);
            bus.Publish("cmd://3wayq/setterIsOnBoarding", isOnBoarding);
        }
        #endregion

        /// <summary>
        /// Ignores the model and context.
        /// </summary>
        public void ApplyModelMe(object model, MissionContext context)
        {
        }
    }
}
