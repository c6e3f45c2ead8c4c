// Stand-in for UnityEngine's CustomYieldInstruction: a coroutine waits on it, a frame at a time, while keepWaiting is true.
using System.Collections;

namespace UnityEngine {
	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }

		public object Current {
			get { return null; }
		}

		public bool MoveNext() {
			return keepWaiting;
		}

		public void Reset() {
		}
	}
}
