using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
	/// <summary>
	/// Turns arrow keys and one-finger swipes into runner actions. The last action stays pending
	/// until it is taken, so it is not lost when the player reads input in another frame.
	/// </summary>
	public class InputManager : MonoBehaviour
	{
		GameAction pending = GameAction.None;

		Vector2 firstPosition;

		/// <summary>
		/// A touch must travel 10% of the screen height to count as a swipe.
		/// </summary>
		float dragDistance;

		void Start()
		{
			dragDistance = Screen.height * 10 / 100;
		}

		void Update()
		{
			ReadKeys();
			ReadSwipe();
		}

		/// <summary>
		/// Returns the pending action and clears it; None when nothing was entered.
		/// </summary>
		public GameAction TakeAction()
		{
			GameAction action = pending;
			pending = GameAction.None;
			return action;
		}

		void ReadKeys()
		{
			if (Input.GetKeyDown(KeyCode.LeftArrow))
			{
				pending = GameAction.MoveLeft;
			}
			else if (Input.GetKeyDown(KeyCode.RightArrow))
			{
				pending = GameAction.MoveRight;
			}
			else if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				pending = GameAction.Jump;
			}
			else if (Input.GetKeyDown(KeyCode.DownArrow))
			{
				pending = GameAction.Slide;
			}
		}

		void ReadSwipe()
		{
			// Frames with no touch or with several fingers are ignored.
			if (Input.touchCount != 1)
			{
				return;
			}

			Touch touch = Input.GetTouch(0);

			if (touch.phase == TouchPhase.Began)
			{
				firstPosition = touch.position;
			}
			else if (touch.phase == TouchPhase.Ended)
			{
				Vector2 delta = touch.position - firstPosition;
				float dx = Mathf.Abs(delta.x);
				float dy = Mathf.Abs(delta.y);

				// A short move is a tap and gives no action.
				if (dx <= dragDistance && dy <= dragDistance)
				{
					return;
				}

				// The longer axis decides the direction; a tie counts as vertical.
				if (dx > dy)
				{
					pending = delta.x > 0 ? GameAction.MoveRight : GameAction.MoveLeft;
				}
				else
				{
					pending = delta.y > 0 ? GameAction.Jump : GameAction.Slide;
				}
			}
		}
	}
}
