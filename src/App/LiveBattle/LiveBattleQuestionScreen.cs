/*
 * Hosts the question part of a live battle. On awake it builds the nested question screens,
 * resolves their workflow and turns off that workflow's coin travel animation and audio feedback.
 * On a bus command it writes the current question number into the mission header, using the
 * localized format text.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC.Builder;
using Fenremex.App.Mission;
using Fenremex.Core.i18n;

namespace Fenremex.App.LiveBattle
{
    public class LiveBattleQuestionScreen : MonoBehaviourV2
    {
        public LiveBattle_MissionHeader missionHeader;

        public ScreenBuilder questionScreensScreenBuilder;
        private QuestionScreensWorkflow workflow;

        [Inject]
        MissionPlaylist playlist;
        [Inject]
        RoomModel roomModel;

        [Inject]
        Babel babel;

        protected override void AfterAwake()
		{
            //Both are used for some reason...
			this.questionScreensScreenBuilder.Build();
            this.workflow = questionScreensScreenBuilder.Build().Resolve<QuestionScreensWorkflow>();
            workflow.SetCoinTravelAnimation(false);
            workflow.SetAudioFeedback(false);
        }

        [Subscribe("cmd://live-battle/question/apply-number-to-header")]
        public void ApplyQuestionNumberToHeader()
        {
            // QuestionIndex counts from zero, so index 2 fills the format text with 3.
            missionHeader.ApplyModel(new LiveBattle_MissionHeaderModel
            {
                header = string.Format(babel.GetText("Question {0}"), (playlist.QuestionIndex + 1))
            });
        }
    }
}
