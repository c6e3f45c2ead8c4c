/*
 * Handles back from the settings screen. LoginWorkflow's back handler calls WhenBack, which begins
 * a HUD transition, and plays the CountryPickerExit trigger returned by GetPreferredTransition.
 * The settings exit event then plays the landing return animation and destroys settings. The
 * landing exit event ends the transition and starts the eye fly-in.
 */
using UnityEngine;

using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;

using SimpleJson;

namespace Fenremex.App.Login {
    public class SettingsOnBackTransition : MonoBehaviourV2, IWorkflowScreen {
        [Inject]
        private ScreenHUD screenHUD;
        public ScreenBuilder landingScreen;
        public ScreenBuilder settingsScreen;

        public void WhenBack() {
            screenHUD.BeginTransition("77288939e9169c2e9687d9a456810644");
        }

        public string GetPreferredTransition() {
            return "CountryPickerExit";
        }

        [Subscribe("anim://settings/on-back/exit")]
        public void WhenLoginOnBackExitAnimationEnd() {
            landingScreen.Build().SetTrigger("OnBackFromSettings");
            settingsScreen.DestroyScreen();
        }

        [Subscribe("anim://landing/on-back-from-settings/exit")]
        public void WhenDone() {
            screenHUD.EndTransition("77288939e9169c2e9687d9a456810644");

            bus.Publish("anim://landing/eye-fly-in");
        }
    }
}
