/*
 * Test component that drives MissionProgressManager with test-case models and shows what it
 * publishes. The first model goes to Init, and each later one plays a full correct-answer cycle of
 * ShowQuestion, Answered and AnswerResponseReceived. SetState receives every published state and
 * writes the level, points, coins, completion and latest bonus type to the screen.
 */
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.TDD;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using Fenremex.Core.Utils;
using Fenremex.Core.Utils.Validate;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Mission;

namespace Fenremex.TDD
{
    public class ux_ProgressExample : ComponentTester<MissionInProgressModel>
    {
        protected override string TestCaseURL{
            get {return TestCaseUrl;}
        }

        [Inject]
        private MissionProgressManager progressManager;

        [Inject]
        private IApiService apiService;


        [InjectComponent("level")]
        private Text lvlText;

        [InjectComponent("points")]
        private Text pointsText;

        [InjectComponent("coins")]
        private Text coinText;

        [InjectComponent("bonus")]
        private Text bonusText;

        public RectTransform progressBar;

        public string TestCaseUrl;

        private bool FirstRun = true;

        protected override void AfterAwake () 
        {
            base.AfterAwake ();
            lvlText.alignment = TextAnchor.MiddleCenter;
            pointsText.alignment = TextAnchor.MiddleCenter;
            coinText.alignment = TextAnchor.MiddleCenter;
        }

        private void ApplyModel(MissionInProgressModel model) {

            if (FirstRun == true)
            {
                this.progressManager.Init(model);
                FirstRun = false;
                return;
            }

            // collect mission info and answer state

            this.progressManager.ShowQuestion(null);
            // The question arguments can be null because the manager never reads them; question_id
            // stays unset, which matters only when lane chooser stats are logged.
            this.progressManager.Answered(null, new AnswerActionParameters()
            {
                is_correct = true
            });
            this.progressManager.AnswerResponseReceived(model);
        }

        [Subscribe("cmd://mission/progress/updated")]
        public void SetState(MissionProgressState state) {

            lvlText.text = state.formatted_xp_level;
            pointsText.text = state.formatted_points;
            coinText.text = state.formatted_coins;
            // The ratio becomes the right anchor; e.g. 0.25 places the bar's right edge a quarter
            // of the way across its parent.
            this.progressBar.anchorMax = new Vector2(state.percent_completed_ratio, 1f);

            // Shows the most recent kept bonus type, or "- " when the list is empty.
            if (state.bonusses.Count > 0)
            {
                bonusText.text = state.bonusses[state.bonusses.Count - 1].type;
            }
            else
            {
                bonusText.text = "- ";
            }
        }
    }
}
