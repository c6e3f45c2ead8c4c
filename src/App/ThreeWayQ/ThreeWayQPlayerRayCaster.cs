/*
 * Casts rays from a point that follows the player's body and turns the hits into game events. In
 * each physics step, while the player is neither falling nor ending the level, it checks for
 * ground below, then for blocks, coins and onboarding trigger boxes ahead, and reports each to the
 * player manager. Each kind of contact remembers the last object it hit, so one object fires only
 * once. These memories are cleared on enable.
 */
using Fenremex.Core.IOC;
using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
	public class ThreeWayQPlayerRayCaster : MonoBehaviourV2
	{
		private const string LAYER_BLOCKS = "QRunner_block";

		private const string LAYER_COINS = "QRunner_coin";

		private const string LAYER_GROUND = "QRunner_ground";

		private const string LAYER_END_POINT = "QRunner_endPoint";

		//Trigger box area
		private const string LAYER_BORADING_TRIGGER = "QRunner_boardingTrigger";

		/// <summary>
		/// How long ground may be missing below the player before a fall is declared.
		/// </summary>
		private const float DELTA_TIME_TO_FALL = 0.2f;

		public GameObject PlayerObject;

		public GameObject Body;

		public GameObject CoinsUITarget;

		private GameObject _lastContactBlock, _lastContactCoin, _lastContactTriggerBox;

		private bool _isStartedFalling;

		private float _timeStartedFalling;

		private ThreeWayQPlayerManager _playerManager;

		Vector3 _distVectorToBody;

		protected override void OnEnable()
		{
			base.OnEnable();

			_lastContactBlock = _lastContactCoin = _lastContactTriggerBox = null;
		}

		protected override void AfterAwake()
		{
			_playerManager = PlayerObject.GetComponent<ThreeWayQPlayerManager>();

			// Records the caster's offset from Body at wake time. Update keeps that offset so the
			// rays move with the body.
			_distVectorToBody = Body.transform.position - transform.position;
		}

		void Update()
		{
			transform.position = Body.transform.position - _distVectorToBody;
		}

		private void FixedUpdate()
		{
			// Once falling or ending has begun, no more contacts are checked, so a lost run cannot
			// also collect coins or take further hits.
			if (!_playerManager.IsFalling && !_playerManager.IsLevelEnding)
			{
				ProcessGroundCasting();

				ProcessObstaclesCasting();

				ProcessCoinsCasting();

				ProcessBoardingBoxCasting();
			}
		}

		void ProcessBoardingBoxCasting()
		{
			// Trigger boxes are checked only while onboarding is active.
			if (!_playerManager.IsOnBoarding) return;

			bool isContactWithBoardingBox = IsCollisionWithLayer(LAYER_BORADING_TRIGGER, out RaycastHit hit);

			if (isContactWithBoardingBox && hit.collider.gameObject != _lastContactTriggerBox)
			{
				_lastContactTriggerBox = hit.collider.gameObject;

				var triggerComponent = hit.collider.gameObject.transform.GetComponent<OnBoardingTriggerManager>();

				_playerManager.ShowSwipeOnBoarding(triggerComponent.SwipeTypeTrigger);
			}
		}

		void ProcessCoinsCasting()
		{
			bool isContactWithCoin = IsCollisionWithLayer(LAYER_COINS, out RaycastHit hit);

			if (isContactWithCoin && hit.collider.gameObject != _lastContactCoin)
			{
				_lastContactCoin = hit.collider.gameObject;

				var coinManager = hit.collider.gameObject.transform.GetComponent<ThreeWayQCoinManager>();

				coinManager.MoveToUITarget(CoinsUITarget.transform);

				_playerManager.IncreaseCoins();
			}
		}

		private void ProcessObstaclesCasting()
		{
			bool isContactWithBlock = IsCollisionWithLayer(LAYER_BLOCKS, out RaycastHit hit);

			if (isContactWithBlock && hit.collider.gameObject != _lastContactBlock)
			{
				// Checks ground without the height shortcut, so the hit is reported as a fall when
				// nothing is below. This call can itself trigger Fall if the grace time has
				// already passed.
				bool isOverGround = ProcessGroundCasting(checkOnJump: true);

				_lastContactBlock = hit.collider.gameObject;

				// A block tagged "LaserBeam" adds the laser sound in the player manager.
				_playerManager.TakeHitWithBlock(isOverGround, _lastContactBlock.tag == "LaserBeam");
			}
		}

		bool ProcessGroundCasting(bool checkOnJump = false)
		{
			// Ordinary calls report ground as present whenever the caster is above y 376, with no
			// raycast. The check from a block hit skips this shortcut.
			if (!checkOnJump)
			{
				if (transform.position.y > 376)
				{
					return true;
				}
			}

			bool die = !IsCastingWithGround(LAYER_GROUND, out RaycastHit hit);

			if (die)
			{
				// Missing ground starts a timer. If ground is lost at t = 1.0, the first physics
				// step after t = 1.2 calls Fall and returns false. Earlier steps return true.
				if (!_isStartedFalling)
				{
					_isStartedFalling = true;
					_timeStartedFalling = Time.time;
				}

				if ((Time.time - _timeStartedFalling) > DELTA_TIME_TO_FALL)
				{
					_isStartedFalling = false;
					_playerManager.Fall();
					return false;
				}

				return true;
			}

			// Any ground hit cancels a pending fall and resets the timer.
			_isStartedFalling = false;
			_timeStartedFalling = Time.time;

			return true;
		}

		bool IsCastingWithGround(string layer, out RaycastHit rayHit)
		{
			Vector3 fwd = transform.TransformDirection(-Vector3.up);
			Debug.DrawRay(transform.position, fwd, Color.green);

			int layerMask = 1 << LayerMask.NameToLayer(layer);

			// Casts straight down in the caster's local frame, up to 1000 units, against that one
			// layer only.
			bool isHit = Physics.Raycast(transform.position, fwd, out rayHit, 1000, layerMask);
			return isHit;
		}

		bool IsCollisionWithLayer(string layer, out RaycastHit rayHit)
		{
			Vector3 fwd = transform.TransformDirection(Vector3.forward);
			Debug.DrawRay(transform.position, fwd, Color.green);

			int layerMask = 1 << LayerMask.NameToLayer(layer);

			// The forward ray reaches only 2 units, so contacts register just before the player
			// reaches the object.
			bool isHit = Physics.Raycast(transform.position, fwd, out rayHit, 2f, layerMask);
			return isHit;
		}
	}
}
