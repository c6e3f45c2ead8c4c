// Stand-in for UnityEngine.Events' UnityEventBase: the runtime listeners of an event, called in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public abstract class UnityEventBase {
		private readonly List<Delegate> listeners = new List<Delegate>();

		protected void AddCall(Delegate call) {
			listeners.Add(call);
		}

		protected void RemoveCall(Delegate call) {
			listeners.Remove(call);
		}

		protected Delegate[] Calls() {
			return listeners.ToArray();
		}

		public void RemoveAllListeners() {
			listeners.Clear();
		}
	}
}
