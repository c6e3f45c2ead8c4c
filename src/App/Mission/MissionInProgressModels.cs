/*
 * Plain data classes for mission progress: bonuses, session progress, opponent results and lane
 * chooser state. LaneChooserModel can be refilled from a ShadowModel or from another
 * LaneChooserModel. Each refill copies every flag and builds a new feedback object, so two models
 * never share one feedback instance.
 */
using Fenremex.App.ThreeWayQ;

namespace Fenremex.App.Mission
{
    public class BonusModel
    {
        public string type;
        public int coins;
        public int points;
    }

    public class ProgressModel
    {
        public int session_coins;
        public int session_points;
        public float session_percent_completed_ratio;
        public bool session_ended;
        public string completion_text;
    }

    public class OpponentResultsModel
    {
        public int session_points;
        public int session_coins;
        public SplashBattleProgressModel.Progress[] results;
    }

    public class LaneChooserModel
    {
        public bool will_lane_chooser;
        public string lane_chooser_coins_token;
        public bool lane_chooser_skip_allowed;
        public bool lane_chooser_collect_stats;
        /// <summary>
        /// Starts non-null, so a default model always has feedback to read.
        /// </summary>
        public ThreeWayQFeedbackModel lane_chooser_feedback = new ThreeWayQFeedbackModel();

        /// <summary>
        /// Null is one shared instance; calling Update on it changes it for every holder.
        /// </summary>
        public static readonly LaneChooserModel Null = new LaneChooserModel();

        public LaneChooserModel Update(ShadowModel shadow)
        {
            // Returns this so a new model can be built and filled in one expression.
            will_lane_chooser = shadow.will_lane_chooser;
            lane_chooser_coins_token = shadow.lane_chooser_coins_token;
            lane_chooser_skip_allowed = shadow.lane_chooser_skip_allowed;
            lane_chooser_collect_stats = shadow.lane_chooser_collect_stats;
            lane_chooser_feedback = new ThreeWayQFeedbackModel(shadow.lane_chooser_feedback);
            return this;
        }

        public void Update(LaneChooserModel other)
        {
            will_lane_chooser = other.will_lane_chooser;
            lane_chooser_coins_token = other.lane_chooser_coins_token;
            lane_chooser_skip_allowed = other.lane_chooser_skip_allowed;
            lane_chooser_collect_stats = other.lane_chooser_collect_stats;
            lane_chooser_feedback = new ThreeWayQFeedbackModel(other.lane_chooser_feedback);
        }

        public override string ToString()
        {
            return string.Format("[LaneChooserModel: will_lane_chooser={0}]", will_lane_chooser);
        }
    }
}
