/*
 * Start state for a default mission: Init stores the mission item, and Process asks the default
 * mission API to start it, passing the manager's OnStartMissionAPIResponse as the callback.
 */
using SimpleJson;

namespace Fenremex.App.Mission 
{
    /// <summary>
    /// Question Player state (playing arcade type default mission)
    /// </summary>
    internal class MissionPlayerDefaultStateStart : MissionPlayerStateAbstract
    {
        MissionItemModel missionItemModel;
		public MissionPlayerDefaultStateStart(MissionPlayerManager context, MissionPlayerManager.State name) : base(context, name) {}

        internal void Init(MissionItemModel missionItemModel)
        {
            this.missionItemModel = missionItemModel;
        }

        public override void Process()
        {
            context.defaultMissionApi.StartMission(this.missionItemModel, context.OnStartMissionAPIResponse);
        }
    }
}
