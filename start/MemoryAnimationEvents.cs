using System.Collections;
using UnityEngine;

using Fenremex.App.QuestionType_Memory;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

namespace Fenremex.Start {

	/// <summary>
	/// Stands in for the memory screen's animation clips, at the screen's root: when a card's
	/// animator is asked for a clip, the clip's end event is called on its card a few frames
	/// later (a wrong pair's feedback ends with the card turned back), and the fly and win clips
	/// publish their end as their holders would.
	/// </summary>
	public class MemoryAnimationEvents : MonoBehaviour {
		public int framesPerClip = 5;

		void OnEnable() {
			Animator.StateRequested += Play;
		}

		void OnDisable() {
			Animator.StateRequested -= Play;
		}

		private void Play(Animator animator, string state) {
			if (animator.GetComponentInParent<MemoryAnimationEvents>() != this) return;
			MemoryItem card = animator.GetComponentInParent<MemoryItem>();
			if (card != null && (state == "MemoryCard-RevealBack")) StartCoroutine(AtEnd(card.ShowCardEnded));
			if (card != null && (state == "MemoryCard-RevealFront" || state == "MemoryCard-FeedbackWrong")) StartCoroutine(AtEnd(card.HideCardEnded));
			if (state == "Fly") StartCoroutine(AtEnd(() => Publish("cmd://memory-question/animation/fly-to-center/end")));
			if (state == "Winnerpair") StartCoroutine(AtEnd(() => Publish("cmd://memory-question/animation/win/ended")));
		}

		private IEnumerator AtEnd(System.Action clipEvent) {
			for (int i = 0; i < framesPerClip; i++) yield return null;
			clipEvent();
		}

		private static void Publish(string topic) {
			ObjectGraph.main.Get<Bus>().Publish(topic);
		}
	}
}
