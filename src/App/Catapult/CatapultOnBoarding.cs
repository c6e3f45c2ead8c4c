/*
 * Shows an onboarding overlay for a catapult display type when the stored flag for that user and
 * type is missing or zero, and stops player movement while it is up. The overlay starts hidden
 * after awake. Its start button carries the game-state command with Ready, which is the same
 * command SetCatapultGameState subscribes to. That handler fades the veil and, half a second
 * later, hides the overlay and publishes movement back on.
 */
using System.Collections;
using Fenremex.App.Bridges;
using Fenremex.App.Question;
using Fenremex.App.UI;
using Fenremex.App.User;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;

namespace Fenremex.App.Catapult
{
    public class CatapultOnBoarding : MonoBehaviourV2
    {
        [Inject]
        private IUserManager userManager;

        [Inject]
        private Babel babel;

        [InjectComponent("btnStart")]
        ActionButton btnStart;

        public Animator AnimHand;
        public Animator AnimVeil;
        public GameObject ParentContent;

        protected override void AfterAwake()
        {
            // The button gets the game-state command with CatapultGameState.Ready as its source,
            // which matches the subscription on SetCatapultGameState below.
            btnStart.ApplyModel(new ButtonModel
            {
                text = babel.GetText("Start"),
                command = "cmd://catapult/game-state/set",
                source = CatapultGameState.Ready

            });
            // To stop mission chain
            SetSelfStatus(false);
        }

        [Subscribe("cmd://catapult/onboarding/check")]
        public void ApplyModel(CatapultQuestionTuple tuple)
        {
            // Stays false when the tuple does not ask for a check, so the overlay is hidden and
            // movement is left alone.
            bool shouldShowOnBoarding = false;
            if (tuple.IsOnBoardingCheck)
            {
                // The key combines the display type name with the logged-in user's id, so the flag
                // is kept separately for each user and display type pair.
                var playerPrefKey = string.Format("user_catapult_onboarding_{0}_{1}", tuple.displayType.Name, userManager.LoggedinUser.id);
                // This returns true when the key was absent, storing 1 at once, or when it is
                // stored as 0. A second check for the same pair therefore returns false.
                shouldShowOnBoarding = PlayerPrefManager.CheckAndSetOnBoardingKey(playerPrefKey);
            }
            SetSelfStatus(shouldShowOnBoarding);

            if (shouldShowOnBoarding)
            {
                // Movement is switched off only when the overlay is shown;
                // DeactivateSelfAfterSeconds switches it back on.
                bus.DelayedPublish("cmd://catapult/player/movement/set", false);
            }
        }

        [Subscribe("cmd://catapult/game-state/set")]
        public void SetCatapultGameState(CatapultGameState gameState)
        {
            // This runs for every published game state, including the Ready sent by btnStart.
            AnimVeil.Play("FadeOut");
            // The 0.5 s wait lets the FadeOut animation play before the content is hidden.
            StartCoroutine(DeactivateSelfAfterSeconds(0.5f));
        }

        IEnumerator DeactivateSelfAfterSeconds(float delay)
        {
            yield return new WaitForSeconds(delay);
            SetSelfStatus(false);
            // This is published whenever the delay ends, whether or not the overlay had been
            // shown.
            bus.Publish("cmd://catapult/player/movement/set", true);

        }

        private void SetSelfStatus(bool isActive)
        {
            ParentContent.SetActive(isActive);
        }

    }
}
