// Stand-in for UnityEngine's Animator: keeps its parameters and triggers and the state last asked for; no animation runs. StateRequested tells the host (start program, tests) when a trigger is set, a state is played or an integer is set (as "name=value"), so it can stand in for the animation's events.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		/// <summary>Raised with the trigger name on SetTrigger and the state name on Play.</summary>
		public static event Action<Animator, string> StateRequested;

		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		private readonly HashSet<string> triggers = new HashSet<string>();
		private readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
		private float playbackSpeed = 1f;
		private string playedState;
		private float playedTime;

		public float speed {
			get { return playbackSpeed; }
			set { playbackSpeed = value; }
		}

		public bool isInitialized {
			get { return owner != null && owner.activeInHierarchy; }
		}

		/// <summary>Triggers set and not reset yet (no transition consumes them here).</summary>
		public bool IsTriggerSet(string name) {
			return triggers.Contains(name);
		}

		/// <summary>The state last passed to Play, or null.</summary>
		public string playedStateName {
			get { return playedState; }
		}

		public void SetTrigger(string name) {
			triggers.Add(name);
			Requested(name);
		}

		public void ResetTrigger(string name) {
			triggers.Remove(name);
		}

		public void SetBool(string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool(string name) {
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}

		public void SetInteger(string name, int value) {
			integers[name] = value;
			Requested(name + "=" + value);
		}

		public int GetInteger(string name) {
			int value;
			return integers.TryGetValue(name, out value) ? value : 0;
		}

		public void SetFloat(string name, float value) {
			floats[name] = value;
		}

		public float GetFloat(string name) {
			float value;
			return floats.TryGetValue(name, out value) ? value : 0f;
		}

		public void Play(string stateName) {
			Play(stateName, -1, 0f);
		}

		public void Play(string stateName, int layer, float normalizedTime) {
			playedState = stateName;
			playedTime = normalizedTime;
			Requested(stateName);
		}

		public void Rebind() {
			bools.Clear();
			integers.Clear();
			floats.Clear();
			triggers.Clear();
			playedState = null;
			playedTime = 0f;
		}

		public void Update(float deltaTime) {
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo(playedTime, 1f);
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo(0f, 1f);
		}

		/// <summary>The behaviour of type T that the controller holds; as there is no controller asset, one is made the first time it is asked for.</summary>
		public T GetBehaviour<T>() where T : StateMachineBehaviour {
			foreach (StateMachineBehaviour behaviour in behaviours) {
				if (behaviour is T) return (T)behaviour;
			}
			T made = ScriptableObject.CreateInstance<T>();
			behaviours.Add(made);
			return made;
		}

		internal static void ClearStateRequested() {
			StateRequested = null;
		}

		private void Requested(string name) {
			Action<Animator, string> handler = StateRequested;
			if (handler != null) handler(this, name);
		}
	}
}
