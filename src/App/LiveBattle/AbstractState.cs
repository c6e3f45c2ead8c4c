/*
 * Base for the live battle states. It keeps the shared state manager and provides empty enter and
 * exit hooks for subclasses to override.
 */
using UnityEngine;
using Fenremex.Core.Logging;

namespace Fenremex.App.LiveBattle
{
	public abstract class AbstractState
	{
		protected readonly IStateManager stateManager;
		protected SmartLogger logger;

		public AbstractState (IStateManager stateManager)
		{
			this.stateManager = stateManager;
			// The logger is named after the concrete subclass's full type name, not AbstractState.
			logger = SmartLogger.GetLogger (GetType ().FullName);
		}

		public virtual void OnEnter() {}
		public virtual void OnExit() {}
	}
}
