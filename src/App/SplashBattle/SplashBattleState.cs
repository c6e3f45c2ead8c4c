/*
 * Singleton state shared by one splash battle. It holds both players, their Progress objects, the
 * battle item and the winner. SetHomePlayer must run before SetBattle, because SetBattle writes
 * into homeProgress. headerModel, progress and each PlayerModel all reference the same Progress
 * instances, so updating one updates every view.
 */
using System;
using Fenremex.App.Mission;
using Fenremex.App.User;
using Fenremex.Core.IOC;
using SimpleJson;
using UnityEngine;
using Fenremex.App.Storage;

namespace Fenremex.App.SplashBattle
{
  [Singleton]
  public class SplashBattleState
  {
    /// <summary>
    /// Fixed number of questions in a battle.
    /// </summary>
    public const int MAX_QUESTIONS = 5;

    public PlayerModel homePlayer { get; private set; }
    public PlayerModel awayPlayer { get; private set; }

    public SplashBattleProgressModel.Progress homeProgress { get; private set; }
    public SplashBattleProgressModel.Progress awayProgress { get; private set; }

    public BattleItemModel battle { get; private set; }

    public SplashBattleHeaderModel headerModel { get; private set; }
    public SplashBattleProgressModel progress { get; private set; }

    public bool isHomeWinner { get; private set; }
    public PlayerModel winner { get; private set; }
    public PlayerModel looser { get; private set; }

    [Inject]
    public SplashBattleState()
    {
      headerModel = new SplashBattleHeaderModel();
      progress = new SplashBattleProgressModel();
    }

    public void SetHomePlayer(BaseUser user)
    {
      SetHomePlayer(new PlayerModel(user));
    }

    public void SetHomePlayer(PlayerModel player)
    {
      headerModel.home = homePlayer = player;

      // Home progress init.
      homeProgress = new SplashBattleProgressModel.Progress();
      homePlayer.progress = progress.home = homeProgress;
    }

    public void SetAwayPlayer(PlayerModel player)
    {
      headerModel.away = awayPlayer = player;

      // The away side starts without progress; WeHaveOpponentResults creates it once opponent data
      // exists.
      awayProgress = null;
      awayPlayer.progress = progress.away = awayProgress;
    }

    public void SetBattle(BattleItemModel battle)
    {      
      this.battle = battle;

      SetAwayPlayer(new PlayerModel(battle));

      // For a finished battle, WeHaveOpponentResults has to run before the away fields are
      // written, because awayProgress is null until then.
      if(battle.status == "result_available")
      {        
        homeProgress.correct_count = battle.your_correct_count;
        homeProgress.points = battle.your_points;

        WeHaveOpponentResults();

        awayProgress.correct_count = battle.correct_count;
        awayProgress.points = battle.points;

        UpdateWinner(!battle.is_winner);
      } else
      {
        homeProgress.correct_count = 0;
        homeProgress.points = 0;
      }
    }

    /// <summary>
    /// Replaces awayProgress with a fresh zeroed instance and re-links it to the away player and
    /// the progress model.
    /// </summary>
    public void WeHaveOpponentResults()
    {
      awayProgress = new SplashBattleProgressModel.Progress();
      awayPlayer.progress = progress.away = awayProgress;
    }

    public void UpdateWinner(bool is_home_winner)
    {
      isHomeWinner = is_home_winner;

      if(is_home_winner)
      {
        winner = homePlayer;
        looser = awayPlayer;
      }
      else
      {
        winner = awayPlayer;
        looser = homePlayer;
      }
    }
  }
}
