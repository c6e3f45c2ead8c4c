/*
 * Component tester for answer feedback whose test case URL is set in the Inspector. Its private
 * ApplyModel passes each progress model straight to the feedback component.
 */
using Fenremex.App.Mission;
using Fenremex.App.SplashBattle;
using Fenremex.Core.IOC;
using UnityEngine;

namespace Fenremex.TDD {
	public class ux_AnswerResultFeedback : ComponentTester<SplashBattleProgressModel> {
		[InjectComponent("screen")]
		AnswerResultFeedback answerResult;

		public string testCaseURL;

		protected override string TestCaseURL { get { return testCaseURL; } }

		private void ApplyModel(SplashBattleProgressModel progressModel) {
			answerResult.ApplyModel (progressModel);
		}
	}
		
}
