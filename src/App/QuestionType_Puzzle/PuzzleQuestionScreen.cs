/*
 * Mission screen for puzzle questions. The same JSON object goes to two builders, one for the
 * question text and one for the puzzle model. Their results go to the question view and to the
 * puzzle game, and the game also receives the mission context.
 */
using Fenremex.Core.IOC;
using Fenremex.App.Question;
using Fenremex.App.Mission;
using SimpleJson;

namespace Fenremex.App.QuestionType_Puzzle
{
	public class PuzzleQuestionScreen : MonoBehaviourV2, IMissionScreen
	{
		[InjectComponent("question")]
		QuestionText question;
		[InjectComponent("game")]
		PuzzleGame game;
		public UnityEngine.RectTransform gameRect;
		public UnityEngine.RectTransform questionRect;

		[Inject]
		Arcade.Builder.QuestionTextBuilder questionTextBuilder;

		[Inject]
		PuzzleModelBuilder puzzleModelBuilder;

		public void ApplyModel(object data, MissionContext context)
		{
			JsonObject json = (JsonObject)data;
			var questionTextModel = questionTextBuilder.Build(json);
			var puzzleModel = puzzleModelBuilder.Build(json);

			question.ApplyModel(questionTextModel);
			//DirtyHack to remove space on the audio button container
			question.audioButtonContainerLayout.flexibleHeight = 0;
			game.ApplyModel(puzzleModel, context);
		}
	}
}
