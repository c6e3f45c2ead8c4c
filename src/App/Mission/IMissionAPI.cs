/*
 * Declares a call that sends an answer action and passes the JSON reply to a callback.
 */
using System;
using SimpleJson;

namespace Fenremex.App.Mission
{
    public interface IMissionAPI
    {
        void AnswerQuestion(AnswerActionParameters answerAction, Action<JsonObject> callback);
    }
}
