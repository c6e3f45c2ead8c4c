/*
 * Shows one calculator-style question and checks the learner's typed answer. The JSON overload
 * builds an AdaptiveMathCalculatorModel from the question text and the first listed answer, then
 * hands it to the question and answer controllers. OnAnswer runs when the submit command arrives
 * on the bus. It compares the typed string with the expected one, shows the right or wrong
 * feedback and reports the result to the mission context. The model classifies the answer and
 * question strings as Standard, Division or Remainder, and AnswerController uses that to pick an
 * input layout.
 */
using Fenremex.Core.IOC;
using Fenremex.Core;

using System;
using System.Text.RegularExpressions;
using Fenremex.App.Mission;

namespace Fenremex.App.Calculator{
	public class AdaptiveMathCalculatorScreen : MonoBehaviourV2, IMissionScreen{

	[InjectComponent("answer")]
	private AnswerController answer;
	[InjectComponent("question")]
	private QuestionController question;

	AdaptiveMathCalculatorModel model;
	MissionContext context;

		public void ApplyModel(object model, MissionContext context)
		{
			this.context = context;
			// Expects a SimpleJson object holding a "question" string and an "answers" array; only
			// the "answer" of element 0 is read, and a missing key or a value of another type
			// makes a cast fail.
			var _model = (SimpleJson.JsonObject)model;
			var array = (SimpleJson.JsonArray)_model["answers"];
			var answers = (SimpleJson.JsonObject)array[0];
			var question = (string)_model["question"];
			var answer = (string)answers["answer"]; 
			var mathModel = new AdaptiveMathCalculatorModel() { question = question, answer = answer };
			// Only this overload stores the context; the typed overload leaves it as it was, and
			// OnAnswer needs it when it reports.
			ApplyModel(mathModel);
		}

	public void ApplyModel(AdaptiveMathCalculatorModel model)
    {
        this.model = model;
        // Both controllers get the same model; the answer side uses answerType to choose which
        // input variant to enable.
        question.ApplyModel(model);
        answer.ApplyModel(model);
    }

    [ZeroQ.Subscribe("cmd://questiontype/calculator/submit-button")]
    public void OnAnswer()
    {
        var userAnswer = answer.inputController.GetAnswer();

        bool correct = false;

            // Plain string equality, so "0,5" matches only "0,5", not "0.5", and "2/4" does not
            // match "1/2".
            if (userAnswer == model.answer)
            {
                question.questionFieldController.ShowCorrectAnswer(model.answer);
                correct = true;
            }
            else
            {
                question.questionFieldController.ShowIncorrectAnswer(model.answer);
                answer.inputController.ShowIncorrectAnswer();
            }

            // Reported after the feedback is shown, for both outcomes.
            context.AnswerAndNext(correct);
        }


    }
}

	[Serializable]
	public class AdaptiveMathCalculatorModel
	{
		public string question;
		public string answer;

		public enum CalculatorState{
			Standard,
			Division,
			Remainder
		}

		private CalculatorState _answerType;
		/// <summary>
		/// Recomputed from the current answer on every read, so changing answer later changes the
		/// result.
		/// </summary>
		public CalculatorState answerType{
			get{
				SetAnswerType();
				return _answerType;
			}
		}

		void SetAnswerType(){
			// '/' is checked first, so "3/4" is Division, "7r2" or "7R2" is Remainder, "3r1/2" is
			// Division, and "12" is Standard.
			if(answer.IndexOf('/') > -1){ _answerType = CalculatorState.Division; }
			else if(answer.IndexOf("r", StringComparison.OrdinalIgnoreCase) > -1){ _answerType = CalculatorState.Remainder; }
			else{ _answerType = CalculatorState.Standard; }
		}

		private CalculatorState _questionType;
		public CalculatorState questionType{
			get{
				SetQuestionType();
				return _questionType;
			}
		}

		void SetQuestionType(){
			// More than one slash is needed: "1/2 + 1/4" has two and is Division, while "6/3" has
			// one and is Standard; questions are never classed as Remainder.
			int matches = Regex.Matches(question, "/").Count;
			if(matches > 1){ _questionType = CalculatorState.Division; }
			else{ _questionType = CalculatorState.Standard; }
		}

		/// <summary>
		/// A shared default instance whose question and answer fields are left null.
		/// </summary>
		public static AdaptiveMathCalculatorModel Null = new AdaptiveMathCalculatorModel();
	}
