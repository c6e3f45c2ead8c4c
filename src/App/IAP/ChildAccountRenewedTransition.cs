/*
 * Handles the end of a child subscription renewal. The renewed event begins a HUD transition and
 * asks navigation to close. The wipe-out exit event ends that same transition key and destroys the
 * renew screen. A renew error instead ends a HUD transaction, aborts the HUD and opens the parent
 * account overview.
 */
using UnityEngine;

using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.IAP {
    public class ChildAccountRenewedTransition : MonoBehaviourV2 {
        [Inject]
        private ScreenHUD screenHUD;
        [Inject]
        private NavigationStackV2 navStack;

        public ScreenBuilder renewChildSubscriptionScreen;

        [Subscribe("model://child-account/renewed")]
        public void WhenChildAccountRenewed() {
            screenHUD.BeginTransition("f04e2455e778ebc362fd341fb07789ed");

            bus.Publish("cmd://navigation/close");
        }

        [Subscribe("anim://child-account/renewed/WipeOutToBottom/exit")]
        public void WhenChildAccountRenewedAnimationEnd() {
            screenHUD.EndTransition("f04e2455e778ebc362fd341fb07789ed");

            // The screen is destroyed only after the exit animation has reported its end, so the
            // wipe plays on a live screen.
            renewChildSubscriptionScreen.DestroyScreen();
        }

        [Subscribe("cmd://iap/child-account/renew-errored")]
        public void WhenChildAccountRenewErrored(string[] errorArray) {
            screenHUD.EndTransaction("da39a3ee5e6b4b0d3255bfef95601890afd80709");
            bus.Publish("cmd://screen-hud/abort");
            bus.Publish("cmd://parent/account-overview");
        }
    }
}
