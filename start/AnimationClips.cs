using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

namespace Fenremex.Start {

	/// <summary>
	/// Stands in for the animation clips: when an animator is asked for a state, the events that
	/// state's clip publishes are published a few frames later, as the clip would when it ends.
	/// A key is the trigger or state ("State=3" for an integer parameter), or "RootType.trigger"
	/// for the clip of one kind of screen, which comes first.
	/// </summary>
	public class AnimationClips : MonoBehaviour {
		public static readonly Dictionary<string, string[]> Events = new Dictionary<string, string[]> {
			// workflow layers and the HUD
			{ "LoginWorkflow.WipeOutToTop", new[] { "anim://the-app/workflow/exit" } },
			{ "ParentWorkflow.WipeOutToTop", new[] { "anim://the-app/workflow/exit" } },
			{ "StudentWorkflow.WipeOutToTop", new[] { "anim://the-app/workflow/exit" } },
			{ "ScreenHUD_UI.State=3", new[] { "anim://ScreenHUD/done/enter" } },
			// screens pushed and popped
			{ "WipeInFromRight", new[] { "anim://WipeInFromRight/exit" } },
			{ "WipeInFromLeft", new[] { "anim://WipeInFromLeft/exit" } },
			{ "WipeInFromTop", new[] { "anim://WipeInFromTop/exit" } },
			{ "WipeInFromBottom", new[] { "anim://WipeInFromBottom/exit" } },
			{ "WipeOutToRight", new[] { "anim://WipeOutToRight/exit" } },
			{ "WipeOutToLeft", new[] { "anim://WipeOutToLeft/exit" } },
			{ "WipeOutToTop", new[] { "anim://WipeOutToTop/exit" } },
			{ "WipeOutToBottom", new[] { "anim://WipeOutToBottom/exit" } },
			// login
			{ "CountryPickerExit", new[] { "anim://settings/on-back/exit" } },
			{ "OnBackFromSettings", new[] { "anim://landing/on-back-from-settings/exit" } },
			{ "LandingEnter", new[] { "anim://landing/on-enter/exit" } },
			{ "UserTilesScreen.WipeOutToTop", new[] { "anim://user-tiles/exit" } },
			{ "LoginScreen.WipeInFromTop", new[] { "anim://WipeInFromTop/exit", "anim://landing/on-login/end" } },
			// student home
			// missions
			// question screens
			// shops
			// parent side
			{ "RenewChildSubscription.WipeOutToBottom", new[] { "anim://child-account/renewed/WipeOutToBottom/exit", "anim://WipeOutToBottom/exit" } },
			{ "IAPWorkflow.WipeOutToTop", new[] { "anim://the-app/workflow/exit" } },
			// battles
			{ "LiveBattlePlayer.show", new[] { "cmd://live-battle/room/ui/player/add-end" } },
			{ "ThrowCorrect1", new[] { "cmd://splash-battle/animation/baloon/end", "cmd://splash-battle/splash" } },
			{ "ThrowCorrect2", new[] { "cmd://splash-battle/animation/baloon/end", "cmd://splash-battle/splash" } },
			{ "ThrowWrong1", new[] { "cmd://splash-battle/animation/baloon/end", "cmd://splash-battle/splash" } },
			{ "ThrowWrong2", new[] { "cmd://splash-battle/animation/baloon/end", "cmd://splash-battle/splash" } },
			// minigames
		};

		public int framesPerClip = 10;

		public static void Register() {
			AnimationClips clips = new GameObject("AnimationClips").AddComponent<AnimationClips>();
			Animator.StateRequested += clips.Play;
		}

		private void Play(Animator animator, string state) {
			string[] topics;
			if (TryFind(animator, state, out topics) || Events.TryGetValue(state, out topics)) {
				StartCoroutine(PublishAtEnd(topics));
			}
		}

		private static bool TryFind(Animator animator, string state, out string[] topics) {
			foreach (MonoBehaviour behaviour in animator.GetComponents<MonoBehaviour>()) {
				if (Events.TryGetValue(behaviour.GetType().Name + "." + state, out topics)) return true;
			}
			topics = null;
			return false;
		}

		private IEnumerator PublishAtEnd(string[] topics) {
			for (int i = 0; i < framesPerClip; i++) yield return null;
			Bus bus = ObjectGraph.main.Get<Bus>();
			foreach (string topic in topics) bus.Publish(topic);
		}
	}
}
