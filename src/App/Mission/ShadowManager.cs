/*
 * Defines the session snapshot (ShadowModel) and its coin and point configuration, plus the
 * progress tracking for splash battles. SplashBattleProgressManager is used in this order: Init
 * once per mission, ShowQuestion for each question to set its time limit, Answered for each
 * answer, and AnswerResponseReceived when the server replies. It writes into the singleton
 * SplashBattleState and publishes that state so the UI can redraw. Recorded results for the player
 * and the opponent are replayed question by question, using an index that Answered advances.
 */
using UnityEngine;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using System;
using SimpleJson;
using Fenremex.Core;
using System.Collections.Generic;

namespace Fenremex.App.Mission
{
  // ===================================================================================
  // === Shadow Model [[[
  // ===================================================================================


  public class ShadowModel
  {
    /// <summary>
    /// Shared placeholder marked as an already ended session.
    /// </summary>
    public static readonly ShadowModel Null = new ShadowModel { session_ended = true };
    public int session_coins = 0;
    public int session_points = 0;
    public float session_percent_completed_ratio = 0;

    public bool session_ended = false;

    public bool will_level_up;
    public bool will_lane_chooser;

    public int level_up_bonus_coins;

    public string lane_chooser_coins_token;
    public bool lane_chooser_skip_allowed;
    public bool lane_chooser_collect_stats;

    public ThreeWayQ.ThreeWayQFeedbackModel lane_chooser_feedback = new ThreeWayQ.ThreeWayQFeedbackModel();

    public CoinsConfigModel coins_config;
    public PointsConfigModel points_config;
  }


  public class CoinsConfigModel
  {
    public string name;
    public int version;
    public CoinsConfigData data = null;
  }


  public class CoinsConfigData
  {
    public int incorrect_score;
    public int correct_score;
  }


  public class PointsConfigModel
  {
    public string name;
    public int version;
    public PointsConfigData data = null;
  }


  public class PointsConfigData
  {
    public int min_score;
    public int max_score;
  }


  // ===================================================================================
  // === SplashBattle Progress Manager [[[
  // ===================================================================================

  [Singleton]
  public class SplashBattleProgressManager : IMissionProgress
  {
    private const string XP_LEVEL_UP_BONUS = "xp_level_up_bonus";
    private const string SPLASH_BATTLE_WINNER = "splash_battle_winner";

    /// <summary>
    /// Time limit passed to the points formula. It starts at 30000 ms and is replaced by
    /// ShowQuestion.
    /// </summary>
    public float MAX_ANSWER_TIME_IN_MS = 3000 * 10;

    private List<BonusModel> bonusses = new List<BonusModel>();

    private Bus bus;
    private int index = 0;
    private ShadowModel shadow;
    private SplashBattle.SplashBattleState battleState;
    private SmartLogger logger = SmartLogger.GetLogger<SplashBattleProgressManager>();
    private bool isSecondPlayer = false;
    private SplashBattleProgressModel.Progress[] toDeleteAwayResult = null;
    
    [Inject]
    public SplashBattleProgressManager(Bus bus, SplashBattle.SplashBattleState battleState)
    {
      this.bus = bus;
      this.battleState = battleState;
      bus.Register(this);
    }

    public void Init(MissionInProgressModel model)
    {
      bonusses.Clear();
      shadow = model.shadow;
      // Starts at -1 so that the first Answered call uses result index 0.
      index = -1;
      isSecondPlayer = false;

      // If the opponent's answer stats already exist, this player answers second; awayProgress is
      // created so those results can be replayed.
      if (battleState.battle.opponent_answer_stats != null)
      {
        isSecondPlayer = true;
        battleState.WeHaveOpponentResults();
      }
    }

    public void ShowQuestion(JsonObject question)
    {
      long ansTimeS = 0;

      if(question.ContainsKey("answer_time_in_seconds"))
      {
        ansTimeS = (long) question["answer_time_in_seconds"];
      }

      // Example: answer_time_in_seconds 30 gives 30000. When the key is absent the limit becomes
      // 0.
      MAX_ANSWER_TIME_IN_MS = ansTimeS * 1000;
    }

    public void AnswerResponseReceived(MissionInProgressModel model)
    {
      shadow = model.shadow;
      var hasWinner = false;

      // Collects every bonus except the XP level-up bonus, and notes whether a
      // splash_battle_winner bonus is present.
      if (model.bonusses != null)
      {
        for (var i = 0; i < model.bonusses.Length; ++i)
        {
          var type = model.bonusses[i].type;

          if (!type.Equals(XP_LEVEL_UP_BONUS))
          {
            bonusses.Add(model.bonusses[i]);
          }

          if (type.Equals(SPLASH_BATTLE_WINNER))
          {
            hasWinner = true;
          }
        }
      }

      // The winner is decided here only for the second player, and only once the session has
      // ended.
      if(model.progress.session_ended && isSecondPlayer)
      {
        battleState.UpdateWinner(hasWinner);
        bus.Publish("cmd://splash-battle/winner/updated", battleState);
      }
    }

    public void Answered(JsonObject question, AnswerActionParameters ansParams)
    {
      index++;

      var coins = 0;
      var points = 0;

      if (ansParams.is_correct)
      {
        // The server's shadow holds the session coin total, so the delta is that total minus the
        // coins already counted. Example: session_coins 50 and homeProgress.coins 40 give 10.
        coins = shadow.session_coins - battleState.homeProgress.coins;

        // Points depend on the answer parameters, the configured max and min scores, and the
        // current time limit. A wrong answer leaves both coins and points at 0.
        points = MissionProgressCalculations.PointsPerQuestion(
          ansParams, shadow.points_config.data.max_score, shadow.points_config.data.min_score, MAX_ANSWER_TIME_IN_MS
        );
      }

      logger.Debug("Points per question: {0}, delta coins: {1}", points.ToString(), coins.ToString());

      battleState.homeProgress.Update(ansParams.is_correct, points, coins);
      MockAnsweringScenarioMeAndGhost(index);
      bus.Publish("cmd://mission-playlist/splash-battle/baloon-throw");      
    }

    private void MockAnswerGhostIfNecessary(int index)
    {
      if (!battleState.battle.IsResultsAvailableForGhost) return;

      // Applies the opponent's recorded result for this question, if results are available for the
      // opponent.
      var delta = GetModelDelta(battleState.battle.opponent_answer_stats.results, index);
      battleState.awayProgress.Update(delta);
    }

    private void MockAnswerMeIfNecessary(int index)
    {
      if (!battleState.battle.IsResultsAvailableForMe) return;

      // Applies the player's own recorded result for this question, if one is available.
      var delta = GetModelDelta(battleState.battle.your_answer_stats.results, index);
      battleState.homeProgress.Update(delta);
    }

    /// <summary>
    /// Also reachable as a bus command with an explicit index.
    /// </summary>
    [Subscribe("cmd://splash-battle/mock/me-and-ghost")]
    public void MockAnsweringScenarioMeAndGhost(int index)
    {      
      MockAnswerMeIfNecessary(index);
      MockAnswerGhostIfNecessary(index);
      bus.Publish("cmd://splash-battle/progress/updated", battleState);
    }

    // Gets plus result of index at results
    private SplashBattleProgressModel.Progress GetModelDelta(
      SplashBattleProgressModel.Progress[] results, 
      int index
    )
    {
      // An index past the end of the recorded results gets a zeroed, incorrect entry, which
      // Progress.Update ignores apart from is_correct.
      var defaultValue = new SplashBattleProgressModel.Progress { is_correct = false, points = 0, coins = 0 };
      var result = defaultValue;

      if (index < results.Length)
      {
        result = results[index];
      }

      return result;      
    }
  }

  // ===================================================================================
  // === SplashBattle Progress Manager ]]]
  // ===================================================================================

  // ===================================================================================
  // === SplashBattle Progress Model [[[
  // ===================================================================================

  public class SplashBattleProgressModel
  {
    public Progress home;
    public Progress away;

    [System.Serializable]
    public class Progress
    {
      public int delta_points = 0;
      public int points = 0;

      public int delta_coins = 0;
      public int coins = 0;
      
      public bool is_correct = false;
      public int answer_time_in_ms = 0;

      
      public int correct_count = 0;
      public Progress()
      {

      }

      /// <summary>
      /// Totals change only on a correct answer. On a wrong answer is_correct is updated, but the
      /// delta fields keep the values from the last correct answer.
      /// </summary>
      public void Update(bool is_correct, int delta_points, int delta_coins)
      {
        this.is_correct = is_correct;

        if (is_correct)
        {
          correct_count++;
          this.delta_points = delta_points;
          this.points = this.points + delta_points;
          this.delta_coins = delta_coins;
          this.coins = this.coins + delta_coins;
        }
      }

      public void Update (Progress delta)
      {
        // Uses the recorded entry's points and coins as the deltas to add.
        Update(delta.is_correct, delta.points, delta.coins);
      }

      public Progress Copy()
      {
        var progress = new Progress();

        progress.delta_points = delta_points;
        progress.points = points;
        progress.delta_coins = delta_coins;
        progress.coins = coins;
        progress.is_correct = is_correct;
        progress.answer_time_in_ms = answer_time_in_ms;
        progress.correct_count = correct_count;

        return progress;
      }
    }
  }

  // ===================================================================================
  // === SplashBattle Progress Model ]]]
  // ===================================================================================
}
