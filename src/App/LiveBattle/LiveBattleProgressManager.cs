/*
 * Live-battle counterpart of the mission progress tracker: it implements the same IMissionProgress
 * steps, but only ShowQuestion and the audio helper do any work. ShowQuestion queues a
 * header-number command on the bus through DelayedPublish. PushAudioSignalForAnswer turns one
 * player update into a sound path and publishes it as a play command. The instance is a singleton
 * built with the injected Bus, which it keeps for all later publishing.
 */
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using SimpleJson;
using Fenremex.App.ThreeWayQ;

namespace Fenremex.App.LiveBattle
{
    [Singleton]
    public class LiveBattleProgressManager : IMissionProgress
    {
        private Bus bus;

        [Inject]
        RoomManager roomScreenManager;

        public float MAX_ANSWER_TIME_IN_SEC = 30.0f;

        protected SmartLogger logger = SmartLogger.GetLogger<LiveBattleProgressManager>();
        [Inject]
        public LiveBattleProgressManager(Bus bus) { 
     
            this.bus = bus;
            bus.Register(this); // subscribe via annotation
        }

        [Inject]
        RoomModel roomModel;

        public void Init(MissionInProgressModel model)
        {
        }

        // STEP 1
        public void ShowQuestion(JsonObject question)
        {
            bus.DelayedPublish("cmd://live-battle/question/apply-number-to-header");
        }

        // STEP 2 : Anser clicked
        public void Answered(JsonObject question, AnswerActionParameters ansParams)
        {
        }

        // STEP 3 : Wait for answer result

        // STEP 4 : Results recived
        public void AnswerResponseReceived(MissionInProgressModel model)
        {
        }


        // publish audio signal message for incoming answer
        public void PushAudioSignalForAnswer(PlayerUpdateModel updateModel)
        {
            // Every branch below assigns a path, so the published value is never this empty
            // default.
            string soundLocation = string.Empty;
            
            // set it's correct or incorrect
            if(updateModel.answered_correct == true)
            {
                // Both branches pick the same correct sound, so is_first does not change what
                // plays.
                if(updateModel.is_first == true)
                {
                    // he is first
                    soundLocation = "sfx://question-answered/question-correct";
                }
                else
                {
                    // he ansered correct but second
                    soundLocation = "sfx://question-answered/question-correct";
                }
            }
            else
            {
                // Any update not marked answered_correct == true, including false, plays the
                // incorrect sound.
                soundLocation = "sfx://question-answered/question-incorrect";
            }

            // send the right one
            bus.Publish("cmd://audio-sfx/play", soundLocation);
        }
    }
}
