using System;

namespace Fenremex.App.Mission
{
    /// <summary>
    /// The initial state for the mission player state machine
    /// </summary>
    internal class MissionPlayerStateInitial : MissionPlayerStateAbstract
    {
        public MissionPlayerStateInitial(MissionPlayerManager context, MissionPlayerManager.State name) : base(context, name) { }

        /// <summary>
        /// On entering the initial state
        /// </summary>
        public override void OnEnter()
        {
            context.OnInitialStateEnter();
        }

		#region IState implementation
		public override void Process()
		{
			throw new NotImplementedException("We should never come into this state");
		}
		#endregion
    }
}
