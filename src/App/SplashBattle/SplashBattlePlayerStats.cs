/*
 * Answer results and session coin and point totals of one player in a splash battle.
 */
using Fenremex.App.Mission;
using System;
using System.Linq;
using UnityEngine;

namespace Fenremex.App.SplashBattle
{
    [Serializable]
    public class SplashBattlePlayerStats
    {
        public SplashBattleProgressModel.Progress[] results;

        public int session_coins;
        public int session_points;

        /// <summary>
        /// Makes a deep copy in which each result is duplicated through its own Copy. results must
        /// not be null, or Select throws.
        /// </summary>
        public SplashBattlePlayerStats Copy()
        {
            var newStats = new SplashBattlePlayerStats();
            newStats.results = results.Select(progress => progress.Copy()).ToArray();
            newStats.session_coins = session_coins;
            newStats.session_points = session_points;
            return newStats;
        }
    }
    
}
