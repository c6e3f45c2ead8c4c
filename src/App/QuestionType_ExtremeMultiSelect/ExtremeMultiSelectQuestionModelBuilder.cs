/*
 * Builds the question model from JSON. AnswersBuilder turns the data into content models, and each
 * one is paired by index with the answersLite entry that the same builder exposes after that Build
 * call. The bubble copies is_correct and frequency from that entry. The array is sized by the
 * content count, while the loop runs over the answersLite count.
 */
using SimpleJson;
using Fenremex.Core.IOC;
using Fenremex.App.Arcade;
using Fenremex.App.Arcade.Builder;
using Fenremex.App.Config;
using Fenremex.App.Arcade.Lite;
using UnityEngine;

namespace Fenremex.App.QuestionType_ExtremeMultiSelect{
[Singleton]
public class ExtremeMultiSelectQuestionModelBuilder {

    [Inject]
    private AnswersBuilder answersBuilder;

    [Inject]
    public ExtremeMultiSelectQuestionModelBuilder()
    {

    }

    public ExtremeMultiSelectQuestionModel Build(JsonObject data)
    {
		ExtremeMultiSelectQuestionModel model = new ExtremeMultiSelectQuestionModel();

		ContentModel[] answers = answersBuilder.Build(data);

		model.bubbles = new BubbleModel[answers.Length];
		AnswerLite[] answersLite = answersBuilder.answersLite.answers;
		for (int i = 0; i < answersLite.Length; i++) {
			ContentModel content = answers[i];
			model.bubbles[i] = new BubbleModel(){
				model = content,
				is_correct = answersLite[i].is_correct,
				frequency = answersLite[i].frequency
			};
        }

		return model;
    }

}
}
