/*
 * Base for every mission player state. Each state holds the manager as shared context along with
 * its own State name, has OnEnter and OnExit hooks that do nothing unless overridden, and must
 * implement Process.
 */
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using Fenremex.App;
using Fenremex.App.Mission;
using SimpleJson;
using Fenremex.Core.Network;

namespace Fenremex.App.Mission 
{
    internal abstract class MissionPlayerStateAbstract
    {
        internal readonly MissionPlayerManager.State name;

		#region context properties
        protected readonly MissionPlayerManager context;
		#endregion

        public MissionPlayerStateAbstract(MissionPlayerManager context, MissionPlayerManager.State name)
        {
            this.context = context;
            this.name = name;
        }

        /// <summary>
        /// False by default; the Prefetch and Prerender states override it to return true.
        /// </summary>
        public virtual bool AutoProcess
        {
            get { return false; }
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnExit()
        {
        }

		/// <summary>
		/// Processes the current state.
		/// </summary>
		public abstract void Process();
    }

}
