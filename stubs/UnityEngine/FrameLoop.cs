// Part of the engine stand-in: the player loop. The start program and the tests call Step() for each frame: Start, FixedUpdate, Update, coroutines and Invoke, LateUpdate, end-of-frame coroutines, then the pending Destroy calls; a frame with a web request in flight lasts up to 2 ms of real time.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class FrameLoop {
		internal class Invocation {
			public readonly MonoBehaviour owner;
			public readonly string methodName;
			public readonly float time;
			public readonly int readyFrame;

			public Invocation(MonoBehaviour owner, string methodName, float delay) {
				this.owner = owner;
				this.methodName = methodName;
				time = Time.time + delay;
				readyFrame = Time.frameCount + 1;
			}
		}

		private class PendingDestroy {
			public Object target;
			public float time;
			public int readyFrame;
		}

		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		private static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		internal static bool inStep;
		internal static Coroutine.Wait phase;

		/// <summary>Unscaled seconds that one Step lasts (1/60 s unless set).</summary>
		public static float FrameTime = 1f / 60f;

		/// <summary>Exceptions thrown by script messages, coroutines and Invoke since the last Reset; each is also logged.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static void Step() {
			inStep = true;
			try {
				Time.Advance(FrameTime);
				Input.BeginFrame();
				RunStarts();
				SendToStarted("FixedUpdate");
				ResumeCoroutines(Coroutine.Wait.FixedUpdate);
				SendToStarted("Update");
				ResumeCoroutines(Coroutine.Wait.Frame);
				RunInvokes();
				SendToStarted("LateUpdate");
				ResumeCoroutines(Coroutine.Wait.EndOfFrame);
				RunDestroys();
				Input.EndFrame();
				WWW.AwaitInFlight(2);
			} finally {
				inStep = false;
			}
		}

		public static void RunFrames(int count) {
			for (int i = 0; i < count; i++) Step();
		}

		/// <summary>Steps until done() is true (checked before each frame); false when maxFrames passed first.</summary>
		public static bool RunUntil(Func<bool> done, int maxFrames) {
			for (int i = 0; i < maxFrames; i++) {
				if (done()) return true;
				Step();
			}
			return done();
		}

		public static void SendApplicationPause(bool paused) {
			foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
				if (!behaviour.isDestroyed && behaviour.gameObject.activeInHierarchy) Messages.Send(behaviour, "OnApplicationPause", paused);
			}
		}

		/// <summary>
		/// Destroys every scene object at once and clears the loop, the clock, the input, the recorded exceptions,
		/// Application's OpenURL/Quit records and Animator.StateRequested handlers; PlayerPrefs are read again from
		/// their file. Resources registrations and Placeholder.Roots are kept.
		/// </summary>
		public static void Reset() {
			foreach (GameObject go in GameObject.live.ToArray()) {
				if (!go.isDestroyed && go.transform.parent == null) go.DestroyNow();
			}
			GameObject.live.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			Exceptions.Clear();
			Time.Reset();
			Input.Reset();
			Application.ResetRecords();
			Animator.ClearStateRequested();
			PlayerPrefs.Forget();
			inStep = false;
		}

		internal static void Report(Exception e) {
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		internal static void ScheduleDestroy(Object target, float delay) {
			destroys.Add(new PendingDestroy { target = target, time = Time.time + delay, readyFrame = inStep ? Time.frameCount : Time.frameCount + 1 });
		}

		private static void RunStarts() {
			phase = Coroutine.Wait.Frame;
			bool any = true;
			while (any) {
				any = false;
				foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
					if (behaviour.started || behaviour.isDestroyed || !behaviour.enableSent) continue;
					behaviour.started = true;
					any = true;
					Messages.Send(behaviour, "Start");
				}
			}
		}

		private static void SendToStarted(string message) {
			foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
				if (behaviour.started && behaviour.enableSent && !behaviour.isDestroyed && Messages.Has(behaviour, message)) {
					Messages.Send(behaviour, message);
				}
			}
		}

		private static void ResumeCoroutines(Coroutine.Wait which) {
			phase = which;
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (coroutine.IsReady(which)) coroutine.Advance();
			}
		}

		private static void RunInvokes() {
			foreach (Invocation invocation in invokes.ToArray()) {
				if (Time.frameCount < invocation.readyFrame || Time.time < invocation.time || !invokes.Remove(invocation)) continue;
				if (!invocation.owner.isDestroyed) Messages.Send(invocation.owner, invocation.methodName);
			}
		}

		private static void RunDestroys() {
			foreach (PendingDestroy pending in destroys.ToArray()) {
				if (Time.frameCount < pending.readyFrame || Time.time < pending.time) continue;
				destroys.Remove(pending);
				if (!pending.target.isDestroyed) pending.target.DestroyNow();
			}
		}
	}
}
