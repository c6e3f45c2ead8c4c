/*
 * Declares mission progress steps in their likely sequence: initialise from a model, show a
 * question, record the answer, then apply the server response model.
 */
using SimpleJson;

namespace Fenremex.App.Mission
{
    public interface IMissionProgress
    {
        void Init(MissionInProgressModel model);
        void ShowQuestion(JsonObject question);
        void Answered(JsonObject question, AnswerActionParameters ansParams);
        void AnswerResponseReceived(MissionInProgressModel model);
    }
}
