/*
 * A component tester for the mission header; its ApplyModel passes each header model straight to
 * the injected header component.
 */
using Fenremex.App.LiveBattle;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;
using Fenremex.App.User;
using Fenremex.App.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.TDD
{
	public class ux_LiveBattle_MissionHeader : ComponentTester<LiveBattle_MissionHeaderModel>
	{
		[InjectComponent("missionHeader")]
		LiveBattle_MissionHeader missionHeader;

		protected override string TestCaseURL
		{
			get { return "/live-battle/mission-header"; }
		}

		private void ApplyModel(LiveBattle_MissionHeaderModel model)
		{
			missionHeader.ApplyModel(model);
		}

	}
}
