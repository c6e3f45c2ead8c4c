using System.Reflection;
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
			ResolveOnce();
			AfterAwake();
		}

		/// <summary>
		/// Fills the members once: in Awake, or earlier when a parent that wakes first injects
		/// this component into an [InjectComponent] field, or holds it in an inspector field, and
		/// uses it before this one wakes.
		/// </summary>
		internal void ResolveOnce() {
			if (graph != null) return;
			graph = ObjectGraph.main;
			logger = SmartLogger.GetLogger(GetType());
			bus = graph.Get<Bus>();
			graph.Resolve(this);
			foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				MonoBehaviourV2 held = typeof(MonoBehaviourV2).IsAssignableFrom(field.FieldType) ? (MonoBehaviourV2)field.GetValue(this) : null;
				if (held != null) held.ResolveOnce();
			}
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
