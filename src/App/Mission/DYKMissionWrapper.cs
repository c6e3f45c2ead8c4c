/*
 * A plain data holder that bundles a raw JSON object with whether the answer was correct, a
 * last-question flag and a lane-chooser model, so they travel as one value.
 */
using SimpleJson;

namespace Fenremex.App.Mission
{
    public class DYKMissionWrapper
    {
        public JsonObject JsonObject;
        public bool IsCorrectAnswer;
        public bool IsLastQuestion;
        public LaneChooserModel LaneChooserModel;

        public DYKMissionWrapper(JsonObject json, bool isCorrectAnswer, bool isLastQuestion, LaneChooserModel model)
        {
            JsonObject = json;
            IsCorrectAnswer = isCorrectAnswer;
            LaneChooserModel = model;
            IsLastQuestion = isLastQuestion;
        }
    }
}
