// Stand-in for UnityEngine.Events' UnityEvent and UnityEvent<T0>: Invoke calls the listeners added at run time.
namespace UnityEngine.Events {
	public class UnityEvent : UnityEventBase {
		public void AddListener(UnityAction call) {
			AddCall(call);
		}

		public void RemoveListener(UnityAction call) {
			RemoveCall(call);
		}

		public void Invoke() {
			foreach (UnityAction call in Calls()) {
				call();
			}
		}
	}

	public abstract class UnityEvent<T0> : UnityEventBase {
		public void AddListener(UnityAction<T0> call) {
			AddCall(call);
		}

		public void RemoveListener(UnityAction<T0> call) {
			RemoveCall(call);
		}

		public void Invoke(T0 arg0) {
			foreach (UnityAction<T0> call in Calls()) {
				call(arg0);
			}
		}
	}
}
