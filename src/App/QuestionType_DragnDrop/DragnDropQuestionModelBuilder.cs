/*
 * Builds a DragnDropQuestionModel from question JSON using three injected builders. Answers become
 * draggables and question medias become possible droppables. The returned model still needs Init
 * to pick out its drop targets.
 */
using Fenremex.Core.IOC;
using SimpleJson;
using Fenremex.App.Arcade.Builder;
using Fenremex.App.Arcade;

namespace Fenremex.App.QuestionType_DragnDrop 
{
    [Singleton]
    public class DragnDropQuestionModelBuilder
    {
        [Inject]
        QuestionTextBuilder questionTextBuilder;
        [Inject]
        AnswersBuilder answersBuilder;
        [Inject]
        QuestionMediasBuilder qmBuilder;

        [Inject]
        public DragnDropQuestionModelBuilder()
        {
        }

        public DragnDropQuestionModel Build(JsonObject data)
        {
            DragnDropQuestionModel model = new DragnDropQuestionModel();
            model.question_text = questionTextBuilder.Build(data);
            // The lite data is read only after Build, which has filled it from the same JSON.
            model.validate_matching_images = questionTextBuilder.lite.validate_matching_images;
            model.question_type = questionTextBuilder.lite.question_type;

            ContentModel[] answerModels = answersBuilder.Build(data);
            model.draggables = new DragItemModel[answerModels.Length];

            ContentModel[] qmModels = qmBuilder.Build(data);
            model.possible_droppables = new DropItemModel[qmModels.Length];
            Arcade.Lite.AnswerLite[] answers = answersBuilder.answersLite.answers;
            // The loop runs over the lite answers but indexes answerModels, so both arrays must
            // have the same length and order.
            for (int i = 0; i < answers.Length; i++)
            {
                ContentModel answerModel = answerModels[i];
                model.draggables[i] = new DragItemModel
                {
                    model = answerModel,
                    match_by_text = answerModel.hasColorInfo
                };
            }

            Arcade.Lite.QuestionMediaLite[] medias = qmBuilder.questionMediasLite.question_medias;
            // Medias and qmModels are paired by index in the same way as the answers.
            for (int i = 0; i < medias.Length; i++)
            {
                Arcade.Lite.QuestionMediaLite media = medias[i];
                ContentModel qmModel = qmModels[i];
                model.possible_droppables[i] = new DropItemModel
                {
                    model = qmModel,
                    drop_target = !media.can_display,
                    display_order = media.display_order
                };
            }

            return model;
        }
    }

}
