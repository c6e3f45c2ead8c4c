using UnityEngine;

using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;

namespace Fenremex.Core.IOC {

	/// <summary>
	/// Base of the app's components. On Awake it fills its [Inject] and [InjectComponent]
	/// members from ObjectGraph.main and then calls AfterAwake; while enabled it is registered on
	/// the bus, so its [Subscribe] methods receive messages only then.
	/// </summary>
	public abstract class MonoBehaviourV2 : MonoBehaviour {
		protected Bus bus;
		protected ObjectGraph graph;
		protected SmartLogger logger;

		private void Awake() {
			graph = ObjectGraph.main;
			logger = SmartLogger.GetLogger(GetType());
			bus = graph.Get<Bus>();
			graph.Resolve(this);
			AfterAwake();
		}

		protected virtual void AfterAwake() {
		}

		protected virtual void OnEnable() {
			bus.Register(this);
		}

		protected virtual void OnDisable() {
			bus.UnRegister(this);
		}
	}
}
