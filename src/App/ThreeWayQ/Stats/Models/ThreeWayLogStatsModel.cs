using System.Collections.Generic;
using System.Linq;

namespace Fenremex.App.ThreeWayQ.Stats.Models
{
    /// <summary>
    /// Model used in order to create the logs sent to WebExtractor.
    /// </summary>
    public class ThreeWayLogStatsModel
    {
        /// <summary>
        /// A const is a static field, and GetFields returns static members too, so AsDictionary
        /// already includes "type" before it is set again.
        /// </summary>
        public const string type = "lane_chooser_stats";
        
        // Required
        public readonly string event_name;
        public string token;

        /// <summary>
        /// Log Stats model constructor.
        /// </summary>
        /// <param name="token">Our player's unique ID.</param>
        /// <param name="eventName">The event which will raise the log.</param>
        public ThreeWayLogStatsModel(string token, string eventName)
        {
            this.token = token;
            this.event_name = eventName;
        }

        /// <summary>
        /// Maps all the Log model's public fields to a dictionary.
        /// </summary>
        /// <returns>LogModel mapped as a dictionary of key-value(string, string) pairs.</returns>
        public Dictionary<string, string> AsDictionary()
        {
            var dic = GetType().GetFields().Where(x => x.IsPublic)
                .ToDictionary(x => x.Name, x => x.GetValue(this).ToString());

            // Adding the type key manually
            dic["type"] = type;

            return dic;
        }
    }

    /// <summary>
    /// Feedback event record that adds answer_text to the base fields.
    /// </summary>
    public class ThreeWayQLogFeedbackModel : ThreeWayQLogStatsModel
    {
        public string answer_text;

        public ThreeWayQLogFeedbackModel(string token, string answerText) : base(token, "lane_chooser_feedback")
        {
            this.answer_text = answerText;
        }
    }
}
