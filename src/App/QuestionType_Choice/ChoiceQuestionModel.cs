/*
 * Holds one choice question's answers and counts the user's selections, and builds that model from
 * question JSON. ChoiceQuestionModelBuilder merges content from AnswersBuilder with the
 * correctness flags it keeps in answersLite. While the question runs, ChoiceQuestionModel keeps
 * answeredCount and correctCount in step with selects and deselects. The question counts as fully
 * answered once the number of selections equals the number of correct answers.
 */
using System;
using Fenremex.App.Arcade.Builder;
using Fenremex.App.Arcade.Lite;
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using System.Linq;

namespace Fenremex.App.QuestionType_Choice
{
    public class ChoiceQuestionModel {

        /// <summary>
        /// Marks choiceCount as not yet computed; a real count is never negative.
        /// </summary>
        const int DELIMITER = -1;
        SmartLogger logger = SmartLogger.GetLogger<ChoiceQuestionModel>();

        //=== STATE
        int _choiceCount = DELIMITER;
        /// <summary>
        /// Counted lazily on first read and cached, so answers must be set before this is read;
        /// later changes to answers are not picked up. Example: 4 answers with 2 marked correct
        /// gives 2.
        /// </summary>
        public int choiceCount {
            get{
                if (_choiceCount == DELIMITER) {
                    _choiceCount = answers.Where (x => x.is_correct == true).Count();
                }
                return _choiceCount;
            }
        }

		//=== MODEL
        public ChoiceAnswerModel[] answers;
        public bool answersHaveAudio;
        public int correctCount {
            get; private set; }

        public int answeredCount {
            get; private set; }

		/// <summary>
		/// Called on select. Example: choiceCount 2; selecting one correct and one wrong answer
		/// gives answeredCount 2 and correctCount 1.
		/// </summary>
		public void UserAnswered(ChoiceAnswerModel answer) {
			answer.UserAnswered ();

			answeredCount += 1;
			correctCount += answer.is_correct ? 1 : 0;

			logger.Debug ("UserAnswered:- answered: {0}, correct: {1},  choices: {2}", answeredCount, correctCount, choiceCount);
		}

		/// <summary>
		/// Undoes UserAnswered for the same answer, so it should only be called for an answer that
		/// is currently answered.
		/// </summary>
		public void UserDeselected(ChoiceAnswerModel answer) {
			answer.Reset ();

			answeredCount -= 1;
			correctCount -= answer.is_correct ? 1 : 0;

			logger.Debug ("UserDeselected:- answered: {0}, correct: {1},  choices: {2}", answeredCount, correctCount, choiceCount);
		}

		/// <summary>
		/// True when the number of selections equals the number of correct answers.
		/// </summary>
		public bool DoesAllAnswered { get { return choiceCount == answeredCount; } }

		/// <summary>
		/// With the example above (2 answered, 1 correct) this is false, because one selection was
		/// wrong.
		/// </summary>
		public bool isAnsweredCorrect { get { return DoesAllAnswered && correctCount == answeredCount; } }

		/// <summary>
		/// Lets each answer mark itself as corrected based on is_correct, so missed correct answers
		/// can be revealed.
		/// </summary>
		public void UpdateCorrected() {
			foreach (var answer in answers)
				answer.UpdateCorrected ();
		}
    }

    [Singleton]
    public class ChoiceQuestionModelBuilder {
        [Inject] AnswersBuilder answersBuilder;

        [Inject]
        public ChoiceQuestionModelBuilder ()
        {

        }
            
        /// <summary>
        /// Requires data["question_type_impl"] to hold a QuestionType object already, not the raw
        /// API string. answersBuilder.answersLite must match answersRaw in length and order,
        /// because both are read with the same index.
        /// </summary>
        public ChoiceQuestionModel Build(SimpleJson.JsonObject data) {
            var qtype = (QuestionType)(data ["question_type_impl"]);

            var answersRaw = answersBuilder.Build (data);
            var model = new ChoiceQuestionModel ();
            model.answers = new ChoiceAnswerModel[answersRaw.Length];

            //if audiourl in any answers, show speaker button for all answers
            var answersHaveAudio = false;
            // If one answer has an audio URL, speakers are shown on all answers, so the buttons
            // look alike.
            for (int j = 0; j < answersRaw.Length; j++)
                if (!string.IsNullOrEmpty (answersRaw [j].audio_url)) {
                    answersHaveAudio = model.answersHaveAudio = true;
                    break;
                }

            var answersLite = answersBuilder.answersLite.answers;
            for(int i=0; i<answersRaw.Length;i++)
            {
                var answerLite = answersLite[i];
                var answerRaw = answersRaw[i];

                // global properties for all answer buttons
                answerRaw.speaker_visible = answersHaveAudio;
                // Every answer gets the same multiselect flag, taken from the question type.
                answerRaw.is_multiselect = qtype.isMultiSelect;
                model.answers[i] = new ChoiceAnswerModel() {
                    model = answerRaw,
                    is_correct = answerLite.is_correct
                };
            }
            return model;
        }

    }
}
