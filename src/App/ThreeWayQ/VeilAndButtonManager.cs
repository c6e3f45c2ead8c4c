/*
 * End-of-level veil with a localised Continue button. ThreeWayQProxyScreenManager passes it the
 * lane chooser model at game end. When Continue is clicked, it asks for the feedback screen if the
 * model has a non-empty feedback question, and otherwise asks the lane chooser for the next level.
 */
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.App.UI;
using Fenremex.App.Mission;

namespace Fenremex.App.ThreeWayQ
{
    public class VeilAndButtonManager : MonoBehaviourV2
    {
        [Inject]
        private Babel babel;
        [InjectComponent("continue")]
        private ActionButton continueButton;
        private LaneChooserModel laneChooserModel;

        protected override void AfterAwake()
        {
            // The label is looked up through babel; the command comes back over the bus to
            // OnContinueClick.
            continueButton.ApplyModel(new ButtonModel()
            {
                text = babel.GetText("Continue"),
                command = "cmd://3wayq/EndOfLevel/Continue/Click"
            });
        }

        public void ApplyModel(LaneChooserModel laneChooserModel)
        {
            this.laneChooserModel = laneChooserModel;
        }

        [ZeroQ.Subscribe("cmd://3wayq/EndOfLevel/Continue/Click")]
        public void OnContinueClick()
        {
            // Needs ApplyModel to have run first, with lane_chooser_feedback set; both null and ""
            // count as no feedback.
            bool hasFeedback = !string.IsNullOrEmpty(laneChooserModel.lane_chooser_feedback.question);
            if (hasFeedback)
            {
                bus.Publish("cmd://3wayq/Feedback/Show", laneChooserModel); // model - laneChooserModel
            }
            else
            {
                bus.Publish("cmd://lane-chooser/next");
            }
        }
    }
}
