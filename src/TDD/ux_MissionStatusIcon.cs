/*
 * A component tester that passes each model from the mission-item test case to the status icon
 * component.
 */
using Fenremex.App;
using Fenremex.App.UI;
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;


namespace Fenremex.TDD
{
	public class ux_MissionStatusIcon : ComponentTester<MissionItemModel>
	{
		[InjectComponent("status")]
		MissionStatusIcon status;

		protected override string TestCaseURL
		{
			get
			{ return "/mission/mission-item"; }
		}

		private void ApplyModel(MissionItemModel model)
		{
			status.ApplyModel(model);
		}

	}

}
