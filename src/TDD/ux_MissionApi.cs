/*
 * A test harness for the mission API. Starting a fixed mission stores its question list, and each
 * answer call sends the next question as answered correctly and logs the response.
 */
using Fenremex.Core.IOC;
using Fenremex.Core;
using SimpleJson;
using Fenremex.App.UI;
using Fenremex.App.Mission;

namespace Fenremex.TDD
{

	public class ux_MissionApi : MonoBehaviourV2
	{

		[Inject]
		DefaultMissionAPI missionApi;

		JsonArray questions;
		/// <summary>
		/// Starts at -1 so the first OnAnswer moves to question 0.
		/// </summary>
		int index = -1;

		public void OnStartClicked()
		{
			var item = new MissionItemModel
			{
				href = "/v2/missies/taal/woorden/6637-klemtoon/20333-skmz-missie-1"
			};

			missionApi.StartMission(item, delegate (JsonObject jsonObj)
			{
				index = -1;
				questions = (JsonArray)jsonObj["questions"];
			});
		}

		public void OnAnswer()
		{
			// Before the start callback, questions is still null; past the last question, the
			// index goes out of range.
			index++;
			var question = (JsonObject)questions[index];
			var answerParameters = new AnswerActionParameters
			{
				question_id = (string)question["id"],
				answer_type = (string)question["answer_type"],
				is_correct = true
			};

			missionApi.AnswerQuestion(answerParameters, delegate (JsonObject jsonObj)
			{
				logger.Debug("OnAnswer callback");
				logger.Debug("Resp: {0}", jsonObj.ToString());
			});
		}

	}
}
