using System.Collections;
using UnityEngine;

using Fenremex.App.NotificationMessage;

namespace Fenremex.Start {

	/// <summary>
	/// Stands in for the notification pop-up's clips and their events: the banner stays up for a
	/// while after "Appear" and then times out, and "Disappear" ends by taking the banner down.
	/// A new request ends the clip that was playing, as the animator leaves its state.
	/// </summary>
	public class NotificationPopUp : MonoBehaviour {
		public int framesShown = 300;
		public int framesToDisappear = 10;

		private NotificationMessageContainer container;
		private Coroutine playing;

		void Awake() {
			container = GetComponent<NotificationMessageContainer>();
			Animator.StateRequested += Play;
		}

		void OnDestroy() {
			Animator.StateRequested -= Play;
		}

		private void Play(Animator animator, string state) {
			if (animator != container.animator) return;
			if (playing != null) StopCoroutine(playing);
			if (state == "Appear") playing = StartCoroutine(AtEnd(framesShown, container.TimeOutClose));
			if (state == "Disappear") playing = StartCoroutine(AtEnd(framesToDisappear, container.DestroyMe));
		}

		private IEnumerator AtEnd(int frames, System.Action clipEvent) {
			for (int i = 0; i < frames; i++) yield return null;
			playing = null;
			clipEvent();
		}
	}
}
