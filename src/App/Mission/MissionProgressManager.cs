/*
 * Keeps the running totals of one mission session: coins, extra coins, points, completion ratio,
 * kept bonuses and XP level. Init runs first at session start, and then each question goes through
 * ShowQuestion, Answered and AnswerResponseReceived in that order. The shadow in each server
 * response holds the totals for the next answer. Answered copies them in only when the answer is
 * correct, so the shown progress changes before the server replies. Every change is published as a
 * new MissionProgressState on the progress-updated topic.
 */
using System.Collections.Generic;
using System.Linq;
using SimpleJson;
using Fenremex.App.ThreeWayQ.Stats;
using Fenremex.App.User;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using Fenremex.Core.Utils;

namespace Fenremex.App.Mission
{
    [Singleton]
    public class MissionProgressManager : IMissionProgress
    {
        [Inject]
        IUserManager userManager;

        /// <summary>
        /// coins holds server totals; bonus_coins holds coins earned locally, from lane chooser
        /// coins and level-ups, and is added to coins only in GetState.
        /// </summary>
        private int coins;
        private int bonus_coins;
        private int points;
        private float percent_completed_ratio;
        private List<BonusModel> bonusses = new List<BonusModel>();
        private int xp_level;
        private bool session_ended;

        private ShadowModel shadow;
        private LaneChooserModel laneChooserModel;

        private Bus bus;

        private SmartLogger logger = SmartLogger.GetLogger<MissionProgressManager>();

        [Inject]
        public MissionProgressManager(Bus bus) {
            this.bus = bus;
            // Until the first response arrives, reads go to ShadowModel.Null rather than a null
            // reference.
            shadow = ShadowModel.Null;
            bus.Register(this);
        }

        public void Init(MissionInProgressModel model)
        {
            // Clears the locally earned values from the last session before taking the new totals;
            // the response handling below then sets the shadow, level and bonuses and publishes
            // the first state.
            bonusses.Clear();
            bonus_coins = 0;
            coins = model.progress.session_coins;
            points = model.progress.session_points;
            percent_completed_ratio = model.progress.session_percent_completed_ratio;
       
            AnswerResponseReceived(model);
        }

        // STEP 1
       public void ShowQuestion(JsonObject question)
        {
            logger.Debug("1: ShowQuestion {0}", shadow.will_lane_chooser);
            // A fresh model for each question copies the flags from the current shadow; Answered
            // uses it to decide whether to log stats.
            laneChooserModel = new LaneChooserModel();
            laneChooserModel.Update(shadow);
            bus.Publish("cmd://lane-chooser/shadow", laneChooserModel);
        }

        // STEP 3
        public void AnswerResponseReceived(MissionInProgressModel model)
        {
            shadow = model.shadow;
            logger.Debug("3: AnswerResponseReceived show {0}", shadow.will_lane_chooser);
            xp_level = model.xp_and_coins.xp_level;
            UpdateLoggedinUser(model.xp_and_coins);
            session_ended = model.progress.session_ended;

            if(model.bonusses != null)
            {
                for (int i = 0; i < model.bonusses.Length; i++)
                {
                    // Level-up and lane chooser bonuses are skipped and all others are appended;
                    // e.g. types A and xp_level_up_bonus add only A. The list grows across
                    // responses until Init clears it.
                    if (new[] { "xp_level_up_bonus", "lane_chooser_bonus" }.Contains(model.bonusses[i].type))
                    {
                        continue;
                    }
                    bonusses.Add(model.bonusses[i]);
                }
            }
        
            bus.Publish("cmd://mission/progress/updated", GetState());

            // Reset after publishing, so once the session ends, later calls read ShadowModel.Null
            // instead of the last response's shadow.
            if (session_ended)
            {
                shadow = ShadowModel.Null;
            }
        }

        public void UpdateLoggedinUser(XPAndCoinsModel model)
        {
            var user = userManager.LoggedinUser;
            user.formatted_total_coins = model.formatted_total_coins;
            user.formatted_total_xp = model.formatted_total_xp;
            user.percentage_ratio_to_next_level = model.percentage_ratio_to_next_level;
            user.percentage_to_next_level = model.percentage_to_next_level;
            user.total_coins = model.total_coins;
            user.xp_level = model.xp_level;
            user.xp_to_next_level = model.xp_to_next_level;
            bus.Publish("model://current/user/data/change", user);
        }

        private void LogAnswerCorrectIfLaneChooser(LaneChooserModel laneChooserModel, bool isCorrectAnswer, string questionId)
        {
            // Logs only when this question had a lane chooser and stats collection is on;
            // laneChooserModel is set only by ShowQuestion, which must run first.
            if (!laneChooserModel.will_lane_chooser)
            {
                return;
            }

            if (!laneChooserModel.lane_chooser_collect_stats)
            {
                return;
            }

            var logModel = new Fenremex.App.ThreeWayQ.Stats.Models.ThreeWayQLogQuestionAnswerModel(
                laneChooserModel.lane_chooser_coins_token,
                isCorrectAnswer,
                questionId
            );

            bus.Publish("cmd://analytics/log-event", logModel.AsDictionary());
        }

        // STEP 2
        public void Answered(JsonObject question, AnswerActionParameters ansParams)
        {
            LogAnswerCorrectIfLaneChooser(laneChooserModel, ansParams.is_correct, ansParams.question_id);
            logger.Debug("2: Answered {0} {1}", shadow.will_lane_chooser, ansParams.is_correct);
            if (ansParams.is_correct == false)
            {
                // A wrong answer keeps all totals; if a lane chooser was foreshadowed, a blank
                // model is sent so the header hides it.
                if(shadow.will_lane_chooser)
                    bus.Publish("cmd://lane-chooser/shadow", new LaneChooserModel());
                return;
            }
                
            // These lines overwrite rather than add, because the shadow already holds the session
            // totals after this answer.
            coins = shadow.session_coins;
            percent_completed_ratio = shadow.session_percent_completed_ratio;
            points = shadow.session_points;
            bus.Publish("cmd://mission/progress/updated", GetState());

            ProcessInMissionBenefits();
        }

        public void Collect3WayQCoin()
        {
            // Each collected coin adds one; e.g. coins 40 and bonus_coins 2 publish coins 42.
            bonus_coins++;
            bus.Publish("cmd://mission/progress/updated", GetState());    
        }

        private void ProcessInMissionBenefits()
        {
            if (shadow.will_level_up)
            {
                // The level-up is applied locally first: the bonus goes into bonus_coins and
                // xp_level rises by one, until the next response sets xp_level from the server.
                bonus_coins += shadow.level_up_bonus_coins;
                xp_level++;
                // The level-up message carries only the bonus coins and the new level; the totals
                // follow in the next publish.
                bus.Publish("cmd://mission/level-up/updated", new MissionProgressState()
                          {
                              coins = shadow.level_up_bonus_coins,
                              xp_level = xp_level
                          });
                bus.Publish("cmd://mission/progress/updated", GetState());
            }
        }

        public MissionProgressState GetState()
        {
            // bonusses is the same list object, not a copy, so earlier states see later additions
            // and Init's Clear; the will_ flags are always false here.
            return new MissionProgressState()
            {
                coins = coins + bonus_coins,
                points = points,
                percent_completed_ratio = percent_completed_ratio,
                bonusses = bonusses,
                xp_level = xp_level,
                will_level_up = false,
                will_lane_chooser = false,
                session_ended = session_ended
            };
        }
    }

    public class MissionProgressState
    {
        public int coins;
        public int points;
        public float percent_completed_ratio;
        public List<BonusModel> bonusses;
        public BonusModel[] bonusses_array;
        public int xp_level;
        public bool will_level_up;
        public bool will_lane_chooser;
        public bool session_ended;
        /// <summary>
        /// Formatted values are plain integer text, e.g. coins 42 gives "42".
        /// </summary>
        public string formatted_coins { get { return coins.ToString(); } }
        public string formatted_points { get { return points.ToString(); } }
        public string formatted_xp_level { get { return xp_level.ToString(); } }

        public override string ToString()
        {
            return string.Format("[MissionProgressState: formatted_coins={0}, formatted_points={1}, formatted_xp_level={2}]", formatted_coins, formatted_points, formatted_xp_level);
        }
    }
}
