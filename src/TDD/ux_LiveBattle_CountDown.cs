/*
 * A component tester that binds the countdown component to the live-battle countdown test case.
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
	public class ux_LiveBattle_CountDown : ComponentTester<LiveBattle_CountDownModel>
	{
		[InjectComponent("countDown")]
		LiveBattle_CountDown countDown;

		protected override string TestCaseURL
		{
			get { return "/live-battle/countdown"; }
		}

		private void ApplyModel(LiveBattle_CountDownModel model)
		{
		}

	}
}
