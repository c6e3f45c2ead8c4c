/*
 * Wraps one mission question for the playlist, holding its model, a MissionContext built from its
 * id and answer type, and whether it has did-you-know content. Prepare loads the question once and
 * fires a one-shot callback when it is ready; when the item is already ready, Prepare fires the
 * callback at once. AnsweredQuestion records the result and unloads the question's model only when
 * the answer is correct.
 */
using System;
using Fenremex.App;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Mission;

namespace Fenremex.App.Mission 
{
    internal class PlayItem
    {
        Action<PlayItem> statusChangeCallback = null;
        /// <summary>
        /// Logs under the question model's type rather than under PlayItem.
        /// </summary>
        SmartLogger logger = SmartLogger.GetLogger<MissionQuestionModel>();

        public PlayItem(MissionQuestionModel missionQuestionModel, Bus bus)
        {
            this.missionQuestionModel = missionQuestionModel;
            this.context = new MissionContext(bus, missionQuestionModel.question_id, (string)missionQuestionModel.data["answer_type"]);
            this.showDYK = HasDidYouKnow();
        }

        public MissionQuestionModel missionQuestionModel { get; private set; }
        public MissionContext context { get; private set; }
        public bool isCorrect { get; private set; }
        public bool isReady { get; private set; }
        public bool showDYK { get; private set; }

        public void AnsweredQuestion(bool isCorrect)
        {
            this.isCorrect = isCorrect;
            if (isCorrect)
            {
                this.missionQuestionModel.Unload();
            }
        }

        public void Prepare(Action<PlayItem> callback = null)
        {
            // Replaces any earlier pending callback, so only the most recent caller of Prepare is
            // notified.
            this.statusChangeCallback = callback;

            // Calling Prepare again while a load is still running starts another model Prepare,
            // because isReady is set only in the completion handler.
            if (this.isReady == false)
            {
                logger.Debug("Preparing Mission: {0}", this.context.id);
                this.missionQuestionModel.Prepare(() => {
                    this.isReady = true;
                    this.OnReady();
                    logger.Debug("Prepared Mission: {0}", this.context.id);
                });
            }
            else
            {
                this.OnReady();
            }
        }

        public void Unload()
        {
            this.missionQuestionModel.Unload();
        }

        void OnReady()
        {
            // Cleared after it fires, so the callback runs at most once per Prepare call.
            if (this.statusChangeCallback != null)
            {
                this.statusChangeCallback(this);
                this.statusChangeCallback = null;
            }
        }

        private bool HasDidYouKnow()
        {
            SimpleJson.JsonObject questionData = this.missionQuestionModel.data;

            // Text counts only if it is non-empty after trimming, so whitespace-only text falls
            // through to the audio check.
            if (questionData.ContainsKey("did_you_know") && ! string.IsNullOrEmpty(((string)questionData["did_you_know"]).Trim()))
            {
                logger.Debug("Question has did you know");
                return true;
            }

            if (questionData.ContainsKey("did_you_know_audio_url") && !string.IsNullOrEmpty((string)questionData["did_you_know_audio_url"]))
            {
                logger.Debug("Question has did you know");
                return true;
            }

            logger.Debug("Question does not have did you know");
            return false;
        }
    }
}
