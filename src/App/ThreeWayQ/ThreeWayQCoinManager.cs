/*
 * Behaviour of a single coin. SetProperties can override the values of the coin's child animator.
 * Once MoveToUITarget has been called, Update flies the coin toward a UI target transform, shrinks
 * it, and schedules its destruction.
 */
using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
	public class ThreeWayQCoinManager : MonoBehaviour
	{
		const float SPEED_POSITION = 70f, SPEED_SCALE = 3.5f;

		const float TIME_TO_DESTROY = 4f;

		/// <summary>
		/// Stays false until MoveToUITarget is called, so Update does nothing before pickup.
		/// </summary>
		bool _shouldMoveToTargetUI;

		Transform _targetTransform;

		bool _isDestroyCommandIssued;

		bool _useOverride = false;

		float _offsetOverride;

		float _speedScale = 1f;

		public void Update()
		{
			if (!_shouldMoveToTargetUI) return;

			if (!_isDestroyCommandIssued)
			{
				_isDestroyCommandIssued = true;
				Destroy(gameObject, TIME_TO_DESTROY);
			}

			// Moves 70 units per scaled second toward the target's current position, so the coin
			// can follow a target that is itself moving.
			transform.position = Vector3.MoveTowards(transform.position, _targetTransform.position, Time.deltaTime * SPEED_POSITION);
			// MoveTowards limits the length of the change, so a scale of (1,1,1), whose length is
			// about 1.73, reaches zero after roughly 0.49 seconds.
			transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.zero, Time.deltaTime * SPEED_SCALE);
		}

		public void SetProperties(bool userOverride, float offsetOverride, float speedScale)
		{
			_useOverride = userOverride;
			_offsetOverride = offsetOverride;
			_speedScale = speedScale;

			var animator = gameObject.GetComponentInChildren<Animator>();

			// Without an override, the animator parameters are left unchanged, although the fields
			// are still stored.
			if (_useOverride)
			{
				animator.SetBool("UseOverride", _useOverride);

				animator.SetFloat("AnimatorOffset", _offsetOverride);
				animator.SetFloat("SpeedScale", _speedScale);
			}
		}

		public void MoveToUITarget(Transform targetTransform)
		{
			// Turns off the child's animator and the OverRider so they stop changing the transform
			// while Update moves and scales the coin.
			transform.GetChild(0).GetComponent<Animator>().enabled = false;
			gameObject.GetComponent<OverRider>().enabled = false;

			_shouldMoveToTargetUI = true;
			_targetTransform = targetTransform;
		}
	}
}
