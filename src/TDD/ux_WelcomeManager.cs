/*
 * Test harness for WelcomeManager's update check. A button publishes a check command that calls
 * GetContent. An app-update message replaces any open UpdateAppScreen with a newly built one, and
 * the skip command destroys it. Inspector flags set the platform testing modes and can first clear
 * the stored build-number key.
 */
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App;
using Fenremex.App.UI;
using UnityEngine;
using Fenremex.App.UpdateApp;

namespace Fenremex.TDD
{
	public class ux_WelcomeManager : MonoBehaviourV2
    {
		[InjectComponent("button")]
		ActionButton checkButton;

		[Inject]
		Lazy<WelcomeManager> manager;

        public Fenremex.Core.IOC.Builder.ScreenBuilder screenBuilder;

        public bool newInstall;
        public bool iosTesting;
        public bool androidTesting;

        private UpdateAppScreen screen;

		// Use this for initialization
		protected override void AfterAwake () {
			checkButton.ApplyModel (new ButtonModel () {
				text = "Check For Update",
				command = "cmd://tdd/check-app-update"
			});

            if (newInstall)
            {
                PlayerPrefs.DeleteKey("InformedLatestBuildNumber");//force an update ui
            }

            // Resolving the lazy manager here lets the inspector testing flags reach it before any
            // check runs.
            var welcomeManager = manager.Get();
            welcomeManager.iosTesting = iosTesting;
            welcomeManager.androidTesting = androidTesting;
        }

        [Subscribe("cmd://tdd/check-app-update")]
        public void CheckForUpdate()
        {
            manager.Get().GetContent();
        }

        [Subscribe("cmd://update-screen/skip-update")]
        public void CloseScreen()
        {
            if(screen != null)
                Destroy(screen.gameObject);
            screen = null;
        }

        [Subscribe("cmd://the-app/update")]
        public void WhenAppUpdate(AppUpdateModel appUpdateModel)
        {
            // Closing first keeps at most one update screen alive.
            CloseScreen();
            screen = screenBuilder.Build().Resolve<UpdateAppScreen>();
            screen.ApplyModel(appUpdateModel);
        }
	}
}
