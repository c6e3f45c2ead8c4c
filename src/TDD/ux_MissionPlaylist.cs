/*
 * A component tester for the mission playlist, whose test case URL is set as a public field. The
 * first model initialises the playlist, and every later model is passed on as an answer response.
 */
using Fenremex.App.UI;
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;


namespace Fenremex.TDD
{
	public class ux_MissionPlaylist : ComponentTester<JsonObject>
	{
		[Inject]
		MissionPlaylist missionPlaylist;

		public string testCaseUrl;

		bool isInitialized;

		protected override string TestCaseURL
		{
			get {
				return testCaseUrl;
			}
		}

		private void ApplyModel(JsonObject model)
		{
			if (!isInitialized)
			{
				isInitialized = true;
				missionPlaylist.Init(model);
			}
			else
			{
				missionPlaylist.AnswerQuestionResponse(model);
			}
		}

	}

}
