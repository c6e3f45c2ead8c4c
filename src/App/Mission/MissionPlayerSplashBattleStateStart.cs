/*
 * Start state for a splash battle: Init stores the battle item, and Process hands it to the splash
 * battle API, passing the manager's OnStartMissionAPIResponse as the callback.
 */
using SimpleJson;
using Fenremex.App.SplashBattle;
using Fenremex.Core.Logging;

namespace Fenremex.App.Mission 
{
    /// <summary>
    /// Question Player state (playing splash battle mission)
    /// </summary>
    internal class MissionPlayerSplashBattleStateStart : MissionPlayerStateAbstract
    {
        BattleItemModel battleItemModel;
		public MissionPlayerSplashBattleStateStart(MissionPlayerManager context, MissionPlayerManager.State name) : base(context, name) {}

        internal void Init(BattleItemModel battleItemModel)
        {
            this.battleItemModel = battleItemModel;
        }

        public override void Process()
        {
            context.splashBattleApi.StartMission(this.battleItemModel, context.OnStartMissionAPIResponse);
        }
    }
}
