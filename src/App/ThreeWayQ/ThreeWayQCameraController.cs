/*
 * Camera rig that follows the player during the run and orbits it once the level has ended.
 * UpdateLane receives the lane index from the player manager and turns it into a sideways offset.
 * Update damps the camera toward the player plus DISPLACEMENT_VECTOR until SetPropOnEnd switches
 * it to rotating around the player, and it eases the camera's look direction toward the player on
 * every frame.
 */
using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
	public class ThreeWayQCameraController : MonoBehaviour
	{
		public float SmoothTimeZ = 50f;

		public float SmoothTimeX = 50f;

		public GameObject Player;

		public Vector3 DISPLACEMENT_VECTOR;

		Vector3 _tempVecYZ;

		Vector3 _tempVecX;

		/// <summary>
		/// Lane index as sent by the player manager: -1, 0 or 1.
		/// </summary>
		int _lane;

		/// <summary>
		/// Holds the inspector's x offset, because UpdatePosition overwrites DISPLACEMENT_VECTOR.x
		/// on every frame.
		/// </summary>
		float DISPLACEMENT_X_VAL;

		Vector3 velocity = Vector3.zero;

		public float DampingLookAt = 5f;

		Vector3 _targetPos;

		bool _isLevelEnded;

		public float OnWinAngleRotationSpeed = 8f;


		void Start()
		{
			DISPLACEMENT_X_VAL = DISPLACEMENT_VECTOR.x;
		}

		public void UpdateLane(int lane)
		{
			_lane = lane;
		}

		void Update()
		{
			if (_isLevelEnded)
			{
				UpdateRotation();
			}
			else
			{
				UpdatePosition();
			}

			UpdateLookAt();
		}

		void UpdatePosition()
		{
			// Lane 0 keeps x at 0. Lane 1 uses the negative offset and lane -1 the positive one.
			// With an inspector x of 4, lane 1 gives -4 and lane -1 gives 4.
			this.DISPLACEMENT_VECTOR.x = 0;

			if (_lane != 0)
			{
				this.DISPLACEMENT_VECTOR.x = _lane == 1 ? -DISPLACEMENT_X_VAL : DISPLACEMENT_X_VAL;
			}

			_targetPos = Player.transform.position + DISPLACEMENT_VECTOR;

			transform.position = Vector3.SmoothDamp(transform.position, _targetPos, ref velocity, SmoothTimeZ);

			_tempVecX = Vector3.SmoothDamp(transform.position, _targetPos, ref velocity, SmoothTimeX);
			transform.position.Set(_tempVecX.x, transform.position.y, transform.position.z);
		}

		void UpdateRotation()
		{
			// Orbits the player at OnWinAngleRotationSpeed degrees per scaled second. A time scale
			// of zero stops the orbit.
			transform.RotateAround(Player.transform.position, Vector3.up, Time.deltaTime * OnWinAngleRotationSpeed);
		}

		void UpdateLookAt()
		{
			Quaternion rotation = Quaternion.LookRotation(Player.transform.position - transform.position);
			// Uses unscaled time, so the camera keeps turning toward the player even while the
			// time scale is being driven down.
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.unscaledDeltaTime * DampingLookAt);
		}

		public void SetPropOnEnd()
		{
			_isLevelEnded = true;
		}

		public void Shake()
		{
			// Each call shakes by a new random amount of up to one unit per axis for half a
			// second.
			iTween.ShakePosition(gameObject, new Vector3(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value), 0.5f);
		}
	}
}
