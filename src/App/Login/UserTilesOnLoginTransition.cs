/*
 * Replaces the user tiles with the login screen on a new-login request. The tiles wipe out to the
 * top, and their exit animation pushes the login screen in from the top and deactivates the tiles.
 * The landing on-login end event then closes the HUD transition.
 */
using UnityEngine;

using Fenremex.Core.IOC.Builder;
using Fenremex.Core.IOC;

using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;

using SimpleJson;

namespace Fenremex.App.Login {
    public class UserTilesOnLoginTransition : MonoBehaviourV2 {
        [Inject]
        private ScreenHUD screenHUD;
        [Inject]
        private NavigationStackV2 navStack;

        public ScreenBuilder userTilesScreen;
        public ScreenBuilder loginScreen;

        private bool own;

        [Subscribe("cmd://user-tiles/new-login")]
        public void WhenUserTilesUserLogin() {
            screenHUD.BeginTransition("c6e403dc9093829d2a2e356451de3f83");

            own = true;

            userTilesScreen.Build().SetTrigger("WipeOutToTop");
        }

        [Subscribe("anim://user-tiles/exit")]
        public void WhenUserTilesExitAnimationEnd() {
            if (own) {                
                navStack.Push(loginScreen).Build()
                        .SetTrigger("WipeInFromTop")
                        .SetAsLastSibling();
                
                userTilesScreen.DeactivateScreen();
            }
        }

        [Subscribe("anim://landing/on-login/end")]
        public void WhenDone() {
            if (own) {
                // The flag is cleared after ending, so a later landing event with no wipe in
                // progress does nothing.
                screenHUD.EndTransition("c6e403dc9093829d2a2e356451de3f83,0202a28ac3f3961cb826469551e22c61");
                own = false;
            }
        }
    }
}
