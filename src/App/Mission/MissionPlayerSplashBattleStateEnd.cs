/*
 * End state for a splash battle: it picks the half-time or end-battle screen from the battle's
 * status, unfreezes the freeze gun and publishes the chosen screen on the bus with a fresh
 * context.
 */
using Fenremex.App.Mission;
using Fenremex.App.SplashBattle;

namespace Fenremex.App.Mission 
{
    /// <summary>
    /// Question Player state (playing splash battle mission)
    /// </summary>
    internal class MissionPlayerSplashBattleStateEnd : MissionPlayerStateAbstract
    {
        BattleItemModel battleItemModel;
        bool isChallenged;
		public MissionPlayerSplashBattleStateEnd(MissionPlayerManager context, MissionPlayerManager.State name) : base(context, name) {}


		internal void Init(BattleItemModel battleItemModel)
        {
            this.battleItemModel = battleItemModel;

            // Captured once at Init, while Process reads status again. The two can disagree if the
            // shared model's status changes in between, which the splash battle API's
            // OnMissionReceived does by copying in the opponent's status.
            this.isChallenged = battleItemModel.status.Equals("challenged");
        }

        public override void OnEnter()
        {
            context.nextTrigger.PrefetchReady();
        }

        public override void Process()
        {
            // The challenger who now waits for the opponent gets the half-time screen; every other
            // case ends the battle.
            var route = "cmd://mission-playlist/endbattlescreen/show";
            if(!this.isChallenged && this.battleItemModel.status.Equals("waiting"))
            {
                route = "cmd://mission-playlist/halftimescreen/show";
            }
            if(this.isChallenged && this.battleItemModel.status.Equals("waiting"))
            {
                route = "cmd://mission-playlist/endbattlescreen/show";
            }
            
            context.bus.Publish("cmd://freeze-gun/unfreeze");
            context.bus.Publish(route, new IMissionScreenModel()
                {
                    context = new MissionContext(context.bus)
                }
            );
        }
    }
}
