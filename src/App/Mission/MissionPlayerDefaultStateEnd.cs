/*
 * End state for a default arcade mission. Entering it tells the next trigger that prefetching is
 * ready. Processing it builds an end-screen model from the mission item, the in-progress model's
 * suggestions and the manager's current progress, then publishes that model on the bus to show the
 * end screen. Both Init overloads must run before Process, since Process reads both fields.
 */
using Fenremex.App.Mission;

namespace Fenremex.App.Mission 
{
    /// <summary>
    /// Question Player state (playing arcade type default mission)
    /// </summary>
    internal class MissionPlayerDefaultStateEnd : MissionPlayerStateAbstract
    {
        MissionItemModel missionItemModel;
        MissionInProgressModel mipModel;
        public MissionPlayerDefaultStateEnd(MissionPlayerManager context, MissionPlayerManager.State name) : base(context, name) {}

        internal void Init(MissionItemModel model)
        {
            this.missionItemModel = model;
        }

        internal void Init(MissionInProgressModel model)
        {
            this.mipModel = model;
        }

        public override void OnEnter()
        {
            context.nextTrigger.PrefetchReady();
        }

        public override void Process()
        {
            // Progress is read when Process runs, not at Init, so it includes every answer given
            // up to that point.
            var endscreenModel = new MissionEndscreenModel()
            {
                current_mission = this.missionItemModel,
                suggested_mission =  this.mipModel.suggested_mission,
                suggested_mission_type = this.mipModel.suggested_mission_type,
                progress = context.defaultMissionProgress.GetState()
            };

            context.bus.Publish("cmd://mission-playlist/endscreen/show", new IMissionScreenModel()
                {
                    model = endscreenModel,
                    context = new MissionContext(context.bus)
                }
            );
        }
    }
}
