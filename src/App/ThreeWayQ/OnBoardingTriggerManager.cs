using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
	/// <summary>
	/// Sits on an onboarding trigger box of the level; the player's ray caster reads which swipe
	/// the box asks for when the player reaches it.
	/// </summary>
	public class OnBoardingTriggerManager : MonoBehaviour
	{
		/// <summary>
		/// Swipe directions an onboarding prompt can ask for: left and right change lane, up
		/// jumps and down slides.
		/// </summary>
		public enum SwipeType
		{
			Left,
			Right,
			Up,
			Down
		}

		public SwipeType SwipeTypeTrigger;
	}
}
