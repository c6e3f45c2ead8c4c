using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.ThreeWayQ
{
	/// <summary>
	/// First-run tutorial of the runner. When the player reaches a trigger box the run stops and
	/// the boarding animator shows the swipe to make; only that swipe is let through, and it
	/// starts the run again.
	/// </summary>
	public class ThreeWayQOnBoardingManager : MonoBehaviourV2
	{
		Animator boardingAnimator;

		bool isWaitingForSwipe;

		OnBoardingTriggerManager.SwipeType expectedSwipe;

		public bool IsOnBoarding { get; private set; }

		[Subscribe("cmd://3wayq/setterOnboardingAnimator")]
		public void SetBoardingAnimator(Animator animator)
		{
			boardingAnimator = animator;
		}

		[Subscribe("cmd://3wayq/setterIsOnBoarding")]
		public void SetIsOnBoarding(bool isOnBoarding)
		{
			// Sent once per level load, so a prompt left open by the last level is dropped.
			IsOnBoarding = isOnBoarding;
			isWaitingForSwipe = false;
		}

		/// <summary>
		/// Stops forward motion through the ref flag and shows the prompt for the swipe. Nothing
		/// happens outside onboarding or once the level is ending.
		/// </summary>
		public void ShowSwipeOnBoarding(bool isLevelEnding, ref bool isCanMoveForward, OnBoardingTriggerManager.SwipeType swipe)
		{
			if (!IsOnBoarding || isLevelEnding) return;

			isCanMoveForward = false;
			expectedSwipe = swipe;
			isWaitingForSwipe = true;

			boardingAnimator.enabled = true;
			boardingAnimator.SetTrigger("Swipe" + swipe);
		}

		/// <summary>
		/// Gives the action the player should perform this frame. While a lane move is still
		/// running the input stays pending, so moves never overlap and the player stays on the
		/// lane grid. While a prompt is shown, every action but the one asked for is swallowed.
		/// </summary>
		public GameAction FunnelInputForAction(InputManager input, bool isMovingOverSeconds, ref bool isCanMoveForward)
		{
			if (isMovingOverSeconds) return GameAction.None;

			GameAction action = input.TakeAction();

			if (!isWaitingForSwipe) return action;

			if (action != ActionFor(expectedSwipe)) return GameAction.None;

			isWaitingForSwipe = false;
			isCanMoveForward = true;
			boardingAnimator.SetTrigger("Did" + expectedSwipe);

			return action;
		}

		static GameAction ActionFor(OnBoardingTriggerManager.SwipeType swipe)
		{
			switch (swipe)
			{
				case OnBoardingTriggerManager.SwipeType.Left:
					return GameAction.MoveLeft;
				case OnBoardingTriggerManager.SwipeType.Right:
					return GameAction.MoveRight;
				case OnBoardingTriggerManager.SwipeType.Up:
					return GameAction.Jump;
				default:
					return GameAction.Slide;
			}
		}
	}
}
