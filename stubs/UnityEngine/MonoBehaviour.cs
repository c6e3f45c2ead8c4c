// Stand-in for UnityEngine's MonoBehaviour: script messages (Awake, OnEnable, Start, ...) called by name, coroutines and Invoke, driven by FrameLoop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// The awoken and enableSent flags make Awake fire once and keep OnEnable and OnDisable paired.
	/// Coroutines run their first step at once and stop on deactivation and on destroy, while
	/// invokes are cancelled only on destroy.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool enableSent;
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public static void print(object message) {
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (routine == null) {
				Debug.LogError("StartCoroutine called with a null routine on " + name);
				return null;
			}
			if (isDestroyed || owner == null || !owner.isLive || !owner.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine);
			coroutines.Add(coroutine);
			FrameLoop.coroutines.Add(coroutine);
			coroutine.Advance();
			return coroutine;
		}

		public void StopCoroutine(IEnumerator routine) {
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (coroutine.routine == routine) coroutine.Stop();
			}
		}

		public void StopCoroutine(Coroutine routine) {
			if (routine != null && ReferenceEquals(routine.owner, this)) routine.Stop();
		}

		public void StopAllCoroutines() {
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				coroutine.Stop();
			}
		}

		public void Invoke(string methodName, float time) {
			FrameLoop.invokes.Add(new FrameLoop.Invocation(this, methodName, time));
		}

		public bool IsInvoking(string methodName) {
			return FrameLoop.invokes.Exists(i => ReferenceEquals(i.owner, this) && i.methodName == methodName);
		}

		public void CancelInvoke(string methodName) {
			FrameLoop.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.methodName == methodName);
		}

		public void CancelInvoke() {
			FrameLoop.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
		}

		internal void Activated() {
			if (!awoken) {
				awoken = true;
				FrameLoop.behaviours.Add(this);
				Messages.Send(this, "Awake");
			}
			if (isDestroyed || !owner.activeInHierarchy) return;
			if (isEnabled && !enableSent) {
				enableSent = true;
				Messages.Send(this, "OnEnable");
			}
		}

		internal void Deactivated() {
			if (enableSent) {
				enableSent = false;
				Messages.Send(this, "OnDisable");
			}
			StopAllCoroutines();
		}

		internal override void EnabledChanged() {
			if (!awoken || isDestroyed || !owner.activeInHierarchy) return;
			if (isEnabled && !enableSent) {
				enableSent = true;
				Messages.Send(this, "OnEnable");
			} else if (!isEnabled && enableSent) {
				enableSent = false;
				Messages.Send(this, "OnDisable");
			}
		}

		internal void Destroyed() {
			if (enableSent) {
				enableSent = false;
				Messages.Send(this, "OnDisable");
			}
			StopAllCoroutines();
			CancelInvoke();
			if (awoken) Messages.Send(this, "OnDestroy");
			FrameLoop.behaviours.Remove(this);
		}
	}
}
