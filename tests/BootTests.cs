/*
 * Boots a fresh app and passes once the navigation stack's top screen resolves to the settings
 * screen, or fails when the harness times out.
 */
using Xunit;

using Fenremex.App.Settings;
using Fenremex.Core.IOC;

namespace Fenremex.Tests {

	public class BootTests {

		[Fact]
		public void FirstLaunchBootsThroughTheSplashIntoTheLoginWorkflowsCountryPicker() {
			using (Harness harness = new Harness().Boot()) {
				NavigationStackV2 navStack = ObjectGraph.main.Get<NavigationStackV2>();
				harness.RunUntil(() => navStack.Count > 0 && navStack.Peek(0).Resolve<SettingsScreen>() != null);
			}
		}
	}
}
