/*
 * Central controller for the runner. It moves the player forward, turns swipe input into lane
 * changes, jumps and slides, counts coins, and decides when the level ends. The ray caster reports
 * pickups, hits and falls to it. It forwards lane changes to the camera controller, effects to the
 * sfx manager and animator, and the outcome to the end-screen manager. Forward motion and input
 * are switched on only after an initial delay. Reaching the registered endpoint's z ends the level
 * as a win, while a hit or a fall ends it as a loss. Collected stats are logged on request through
 * the analytics command.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using System.Collections;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Mission;
using Fenremex.App.ThreeWayQ.Stats.Models;

namespace Fenremex.App.ThreeWayQ
{
	public class ThreeWayQPlayerManager : MonoBehaviourV2
	{
		/// <summary>
		/// How far before the endpoint's z the celebrate animation is triggered.
		/// </summary>
		const float STRIDE_DISTANCE = 20f;

		/// <summary>
		/// Sideways distance for one lane change, applied to the Fenremex object's x.
		/// </summary>
		const float DISPLACEMENT_X = 6f;

		public float Speed = 27f;

		public int TIME_TO_ACTIVATE_INPUT = 4;

		public float Movetime;

		public Animator QActionsAnim;

		public GameObject Fenremex;

		public GameObject DashPuffs;

		public ThreeWayQCameraController cameraController;

		public ThreeWayQSfxManager sfxManager;

		public InputManager keyboardInputManager;

		public InputManager touchInputManager;

		public ThreeWayQOnBoardingManager onBoardingManager;

		public ThreeWayQEndScreenManager endScreenManager;

		public bool IsJumping { get; private set; }

		public bool IsSliding { get; private set; }

		public bool IsFalling { get; private set; }

		public int CoinsCollected { get; private set; }

		public bool IsLevelEnding { get; private set; }

		public bool IsOnBoarding
		{
			get
			{
				return this.onBoardingManager.IsOnBoarding;
			}
		}

		/// <summary>
		/// Both flags stay false until ActivateInput finishes, and SetLevelEnd clears them.
		/// </summary>
		bool _isProcessInput;

		bool _isCanMoveForward;

		/// <summary>
		/// Lane index, kept between -1 and 1 by UpdateLane.
		/// </summary>
		int _currentLane;

		bool _levelEndedOnWin;

		bool _isStrided;

		bool _isMovingOverSeconds;

		GameAction _gameAction;

		Vector3 StartPoint;

		Transform endPoint;

		protected override void AfterAwake()
		{
			this.StartPoint = transform.position;

			// Hands the end-screen manager the camera it will need, before any level end can call
			// LoadEndScreen.
			endScreenManager.SetCamera(cameraController.GetComponent<Camera>());

			StartCoroutine(ActivateInput());
		}

		[Subscribe("cmd://3wayq/Endpoint/register")]
		public void RegisterEndPoint(Transform endPoint)
		{
			// Set from the endpoint's own register command. CheckLevelEndLocation and
			// CollectPlayerData dereference it, so it must arrive before they run.
			this.endPoint = endPoint;
		}

		[Subscribe("cmd://3wayq/Stats/collect")]
		public void CollectPlayerData(Mission.LaneChooserModel laneChooserModel)
		{
			if (!laneChooserModel.lane_chooser_collect_stats) return;

			var endPos = endPoint.position;
			// The value MathHelper.MinMaxNormalization gives for the current z between the start
			// and end z is multiplied by 100 and truncated. A result of 0.456 becomes 45.
			var distanceCoverdByPlayerForAllStats = (int)(MathHelper.MinMaxNormalization(transform.position.z, StartPoint.z, endPos.z) * 100);

			var payload = new ThreeWayQLogInGameStatsModel(
				laneChooserModel.lane_chooser_coins_token,
				CoinsCollected,
				distanceCoverdByPlayerForAllStats
			);

			bus.Publish("cmd://analytics/log-event", payload.AsDictionary());
		}

		public void ShowSwipeOnBoarding(OnBoardingTriggerManager.SwipeType swipe)
		{
			// Passes the forward-motion flag by reference, so the onboarding manager can pause or
			// resume running while it shows a swipe prompt.
			onBoardingManager.ShowSwipeOnBoarding(IsLevelEnding, ref _isCanMoveForward, swipe);
		}

		void Update()
		{
			// Input is handled before forward motion, and the end check is skipped while falling,
			// so a falling player cannot also win.
			if (_isProcessInput)
			{
				ProcessAction(ProcessInput());
			}

			if (_isCanMoveForward)
			{
				MoveForward();
			}

			if (IsFalling) return;

			CheckLevelEndLocation();
		}

		void CheckLevelEndLocation()
		{
			if (!_isStrided)
			{
				var pos = transform.position;

				// With the endpoint at z 500, the celebrate trigger fires once when z passes 480.
				if (pos.z > endPoint.position.z - STRIDE_DISTANCE)
				{
					_isStrided = true;
					QActionsAnim.SetTrigger("CelebrateTrigger");
				}
			}

			// Passing the endpoint's z ends the level as a win once and switches the camera to
			// orbiting.
			if (!_levelEndedOnWin && transform.position.z > endPoint.position.z)
			{
				if (!_levelEndedOnWin)
				{
					_levelEndedOnWin = true;
					SetLevelEnd(isWin: true);
					cameraController.SetPropOnEnd();
				}
			}
		}

		void ProcessAction(GameAction action)
		{
			switch (action)
			{
				case GameAction.None:

					break;

				case GameAction.MoveRight:

					MoveRight();
					break;

				case GameAction.MoveLeft:

					MoveLeft();
					break;

				case GameAction.Jump:

					Jump();
					break;

				case GameAction.Slide:

					Slide();
					break;
			}
		}

		public void IncreaseCoins()
		{
			PlaySfx(SfxType.SfxCoinPickup);
			CoinsCollected++;
			bus.Publish("cmd://3wayq/coin/collected");
		}

		public void SetIsFalling(bool isFalling)
		{
			IsFalling = isFalling;
		}

		void SetLevelEnd(bool isWin)
		{
			// Stops forward motion and input. IsLevelEnding also stops the ray caster from
			// checking contacts.
			this._isCanMoveForward = false;

			this.IsLevelEnding = true;

			DashPuffs.SetActive(false);

			SetIsProcessInput(false);

			endScreenManager.LoadEndScreen(isWin);
		}

		void SetIsProcessInput(bool isProcess)
		{
			this._isProcessInput = isProcess;
		}

		IEnumerator ActivateInput()
		{
			// WaitForSeconds uses scaled time, so this delay runs on game time.
			yield return new WaitForSeconds(TIME_TO_ACTIVATE_INPUT);

			this._isCanMoveForward = true;

			SetIsProcessInput(true);
		}

		public void PlaySfx(SfxType type)
		{
			sfxManager.PlaySfx(type);
		}

		public void SetQAction(string trigger)
		{
			QActionsAnim.SetTrigger(trigger);
		}

		GameAction ProcessInput()
		{
			// Only the touch input manager is consulted. The onboarding manager decides which
			// action, if any, comes out of it, given whether a lane move is still running.
			var inputManager = this.touchInputManager;

			return this.onBoardingManager.FunnelInputForAction(inputManager, this._isMovingOverSeconds, ref this._isCanMoveForward);
		}

		void MoveForward()
		{
			if (_isCanMoveForward)
			{
				transform.position += Vector3.forward * Time.deltaTime * Speed;
			}
		}

		bool UpdateLane(int side)
		{
			// Adds the step and clamps the result. From lane 1, a move right stays at 1 and
			// returns false, so MoveRight does nothing further. The camera is updated in either
			// case.
			int OldLane = _currentLane;
			_currentLane += side;

			if (side < 0 && _currentLane < -1)
			{
				_currentLane = -1;
			}
			else if (side > 0 && _currentLane > 1)
			{
				_currentLane = 1;
			}

			cameraController.UpdateLane(_currentLane);

			return OldLane != _currentLane;
		}

		public void TakeHitWithBlock(bool isOverGround, bool isLaserBeam)
		{
			if (isLaserBeam)
			{
				// A laser beam adds its own sound. Every hit shakes the camera and plays the
				// impact animation.
				PlaySfx(SfxType.SfxLaserBeamHit);
			}

			cameraController.Shake();

			QActionsAnim.SetBool("cry", true);
			QActionsAnim.SetTrigger("Impact");
			QActionsAnim.SetBool("isOverGround", isOverGround);

			// A hit with no ground below becomes a fall. A Rigidbody is added so physics takes
			// over the body.
			if (!isOverGround)
			{
				Debug.Log("And then fall!");
				QActionsAnim.SetBool("cry", false);
				QActionsAnim.SetTrigger("Falling");
				SetIsFalling(true);
				gameObject.AddComponent<Rigidbody>();
			}

			SetLevelEnd(isWin: false);
		}

		public void Fall()
		{
			PlaySfx(SfxType.SfxFall);

			QActionsAnim.SetTrigger("Falling");

			SetIsFalling(true);

			// A new Rigidbody is added and then pushed forward with a force of 1000.
			gameObject.AddComponent<Rigidbody>();

			gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 1000);

			SetLevelEnd(isWin: false);
		}

		public IEnumerator MoveOverSeconds(GameObject objectToMove, float end, float seconds)
		{
			// While this flag is true it is passed to the onboarding manager with the input, which
			// is how lane moves can be kept from overlapping.
			_isMovingOverSeconds = true;

			float elapsedTime = 0;

			var startingPos = objectToMove.transform.position.x;

			while (elapsedTime < seconds)
			{
				// Lerps x from the start value by elapsed/seconds. With seconds 0.2 and 0.1
				// elapsed, x is halfway. If seconds is 0 or less, the loop is skipped and x snaps
				// at once.
				objectToMove.transform.position = new Vector3(Mathf.Lerp(startingPos, end, (elapsedTime / seconds)), objectToMove.transform.position.y, objectToMove.transform.position.z);

				elapsedTime += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}

			// Snaps to the exact end value, since the last lerp step usually stops short of it.
			objectToMove.transform.position = new Vector3(end, objectToMove.transform.position.y, objectToMove.transform.position.z);
			_isMovingOverSeconds = false;
		}

		void MoveRight()
		{
			bool isUpdated = UpdateLane(1);

			if (!isUpdated)
			{
				return;
			}

			PlaySfx(SfxType.SfxMoveRight);

			// The target is measured from the current x, not from a lane center, so the offset is
			// applied relative to wherever the object is.
			StartCoroutine(MoveOverSeconds(Fenremex, Fenremex.transform.position.x + DISPLACEMENT_X, Movetime));

			QActionsAnim.SetTrigger("rightkey");
		}

		void MoveLeft()
		{
			bool isUpdated = UpdateLane(-1);

			if (!isUpdated)
			{
				return;
			}

			PlaySfx(SfxType.SfxMoveLeft);

			StartCoroutine(MoveOverSeconds(Fenremex, Fenremex.transform.position.x - DISPLACEMENT_X, Movetime));

			QActionsAnim.SetTrigger("leftkey");
		}

		void Jump()
		{
			PlaySfx(SfxType.SfxMoveUp);

			QActionsAnim.SetTrigger("upkey");

			// IsJumping and IsSliding are set here, and nothing here resets them.
			IsJumping = true;
		}

		void Slide()
		{
			PlaySfx(SfxType.SfxMoveDown);

			QActionsAnim.SetTrigger("downkey");

			IsSliding = true;
		}
	}
}
