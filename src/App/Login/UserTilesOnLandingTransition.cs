/*
 * Moves from the user tiles back to the landing screen after all users are deleted. It begins a
 * HUD transition and wipes the tiles out. On the tiles' exit animation it clears the stack down to
 * the landing screen, and it ends the transition when the landing entry animation exits.
 */
using UnityEngine;

using Fenremex.Core.IOC.Builder;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;

using SimpleJson;

namespace Fenremex.App.Login {
    public class UserTilesOnLandingTransition : MonoBehaviourV2 {
        public ScreenBuilder userTilesScreen;
        public ScreenBuilder landingScreen;

        [Inject]
        private ScreenHUD screenHUD;
        [Inject]
        private NavigationStackV2 navStack;

        /// <summary>
        /// Set only when this class starts the wipe, so exit events from other flows are ignored,
        /// such as UserTilesOnLoginTransition wiping the same screen.
        /// </summary>
        private bool own;

        [Subscribe("cmd://user-tiles/all-users-deleted")]
        public void WhenAllUsersHaveBeenDeleted() {
            screenHUD.BeginTransition("27d3800308cea48e79799ffc99b39569");

            own = true;

            userTilesScreen.Build().SetTrigger("WipeOutToTop");
        }

        [Subscribe("anim://user-tiles/exit")]
        public void WhenUserTilesExitAnimationEnd() {
            if (own) {
                navStack.Clear()
                        .Push(landingScreen)
                        .Build().SetTrigger("LandingEnter");

                userTilesScreen.DeactivateScreen();
            }
        }

        [Subscribe("anim://landing/on-enter/exit")]
        public void WhenDone() {
            if (own) {
                own = false;
                // Also ends the key that RunningState ends when the user becomes null; both keys
                // go in one comma-separated string.
                screenHUD.EndTransition("27d3800308cea48e79799ffc99b39569,0202a28ac3f3961cb826469551e22c61");
            }
        }
    }
}
