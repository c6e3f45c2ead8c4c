using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Fenremex.Start {

	/// <summary>
	/// Stands in for the animation events that call a method of the animated object: when the
	/// object is shown (key "Type") or its animator is asked for a state (key "Type.state"), the
	/// methods listed are called on the object a few frames apart, as the clip calls them.
	/// Type is a component on the same object.
	/// </summary>
	public class AnimationEvents : MonoBehaviour {
		public static readonly Dictionary<string, string[]> Events = new Dictionary<string, string[]> {
			{ "MissionEndscreenCloudVinkManager", new[] { "StartNextOne" } },
			{ "MissionEndscreenXPManager", new[] { "StartNextOne" } },
			{ "MissionEndscreenCoinsManager", new[] { "ShowCustomMessages", "StartNextOne" } },
			{ "LevelUp", new[] { "SetLevelAnimatorEvent", "HideMe" } },
			{ "DidYouKnowSlideContainer.Slide", new[] { "EndShowStartHide" } },
			{ "DidYouKnowSlideContainer.Hide", new[] { "StartShowEndHide" } },
			{ "LiveBattlePlayer.hide", new[] { "EndDeleteSequence" } },
			{ "LiveBattlePlayer.goOutOfPlace", new[] { "EndGoingOutOfPlaceSequence" } },
			{ "LiveBattlePlayer.goInPlace", new[] { "EndGoingInPlaceSequence" } },
			{ "LosingQAnimatorEvents", new[] { "EnableThrowing" } },
		};

		public int framesPerEvent = 60;

		void OnEnable() {
			Animator.StateRequested += Play;
			Play(null, null);
		}

		void OnDisable() {
			Animator.StateRequested -= Play;
		}

		private void Play(Animator animator, string state) {
			if (animator != null && animator.gameObject != gameObject) return;
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) {
				string[] methods;
				string key = behaviour.GetType().Name + (state == null ? "" : "." + state);
				if (Events.TryGetValue(key, out methods)) StartCoroutine(Call(behaviour, methods));
			}
		}

		private IEnumerator Call(MonoBehaviour target, string[] methods) {
			foreach (string method in methods) {
				for (int i = 0; i < framesPerEvent; i++) yield return null;
				target.GetType().GetMethod(method).Invoke(target, null);
			}
		}
	}
}
