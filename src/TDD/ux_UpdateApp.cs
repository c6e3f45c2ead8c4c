/*
 * Component test for the update prompt: ComponentTester supplies AppUpdateModel cases from the
 * update-app test path, and ApplyModel forwards each one to the injected UpdateAppScreen.
 */
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App;
using SimpleJson;
using Fenremex.App.User;
using Fenremex.Core.IOC.Binder;
using Fenremex.App.UpdateApp;
using Fenremex.App.Mission;
using UnityEngine;

namespace Fenremex.TDD
{
	public class ux_UpdateApp : 
        ComponentTester<AppUpdateModel>
    {
		[InjectComponent("screen")]
		UpdateAppScreen screen;

		protected override string TestCaseURL {
			get { return "/components/update-app"; }
		}

        private void ApplyModel(AppUpdateModel model)
        {
            screen.ApplyModel(model);
        }
	}
}
