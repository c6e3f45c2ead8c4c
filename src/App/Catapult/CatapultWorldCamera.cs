/*
 * Rotates the world camera while the player drags the slingshot. On the first press it saves the
 * current rotation and the press point. On each later frame with the button held, it turns the
 * viewport offset from that point into pitch and yaw added to the saved rotation.
 * MoveCameraBackToOrigin lerps back to the saved rotation. SetEnabledMovement lets the player and
 * the shooter switch the dragging off around a shot.
 */
using Fenremex.Core.IOC;
using UnityEngine;

namespace Fenremex.App.Catapult {
	public class CatapultWorldCamera : MonoBehaviourV2 {

		//fields for manual rotation
		private Quaternion rotationOrigin;
		private Camera cam;
		private CatapultProjectileShooter projectileShooter;
		/// <summary>
		/// Overwritten with (200, 150, 0) on every drag frame. The x value scales vertical mouse
		/// offset into pitch, and the y value scales horizontal offset into yaw.
		/// </summary>
		public Vector3 maxMoveDelta = new Vector3(42f, 20f, 0);
		private float friction = 0.1f;
		private Vector3 savedMousePos;
		private float maxDelta = 3f;

		//new camera rotation
		private Vector3 refPosOnScreenOnFirstTouch;
		private Vector3 refPointViewportOnFirstTouch;
		/// <summary>
		/// Set to false on the first press and never set back to true in this class, so the origin
		/// rotation and reference point are captured only once.
		/// </summary>
		private bool firstTouchCatapultMove = true;

		protected override void AfterAwake(){
			cam = GetComponent<Camera>();
			projectileShooter = GetComponent<CatapultProjectileShooter>();
		}

		bool firstTouchFreeMove = true;
		bool movementEnabled = true;

		void Update() {
			if (movementEnabled)
			{
				// Needs SetPlayer to have run on the shooter, because this line dereferences the
				// player every frame.
				if (projectileShooter.GetCatapultPlayer().catapultClickHitbox.isDrawn == true)
				{
					UpdateCameraCatapultMove();
				}

			}
		}

		void UpdateCameraCatapultMove() {
			
			maxMoveDelta = new Vector3(200f, 150f, 0);

			if (Input.GetMouseButton(0))
			{
				//first time check
				if (firstTouchCatapultMove)
				{
					firstTouchCatapultMove = false;
					rotationOrigin = transform.rotation;

					refPosOnScreenOnFirstTouch = Input.mousePosition;
					refPointViewportOnFirstTouch = cam.ScreenToViewportPoint(refPosOnScreenOnFirstTouch);
				}

				//calculate ref for max and min
				var firstTouchClamped = refPosOnScreenOnFirstTouch;

				var refFirstTouchViewport = cam.ScreenToViewportPoint(firstTouchClamped);

				// Vertical movement is limited to 0.2 below and 0.7 above the press point, kept
				// within the viewport's 0 to 1 range. Example: a press at y = 0.5 allows y from
				// 0.3 to 1.0.
				var minRef = refFirstTouchViewport;
				minRef.y -= 0.2f;
				var maxRef = refFirstTouchViewport;
				maxRef.y += 0.7f;

				if(minRef.y< 0){
					minRef.y = 0;
				}

				if(maxRef.y > 1){
					maxRef.y = 1;
				}

				//calculate mouse on y only and check min/max 
				var curInputClamped = Input.mousePosition;

				var curInputViewport = cam.ScreenToViewportPoint(curInputClamped);


				curInputViewport.y = Mathf.Clamp(curInputViewport.y, minRef.y, maxRef.y);

				//current mouse now
				var curMouseToMax  = curInputViewport;
				curMouseToMax.x -= refPointViewportOnFirstTouch.x;
				curMouseToMax.y -= refPointViewportOnFirstTouch.y;


				var newMouseTargetRotation = rotationOrigin.eulerAngles;
				// Example: mouse 0.1 above the press point adds 20 degrees of pitch; mouse 0.1 to
				// the right subtracts 15 degrees of yaw. Horizontal offset is not clamped.
				newMouseTargetRotation.x += curMouseToMax.y * maxMoveDelta.x;
				newMouseTargetRotation.y -= curMouseToMax.x * maxMoveDelta.y;

				transform.rotation = Quaternion.Euler(newMouseTargetRotation);

			}
		}


		void UpdateCameraFreeMove() {
			if (Input.GetMouseButton(0))
			{
				if (!firstTouchFreeMove)
				{
					Vector3 distance = Vector3.zero;
					if (savedMousePos != Vector3.zero)
					{
						distance = Input.mousePosition - savedMousePos;
					}

					distance.y = Mathf.Clamp(distance.y * friction, -maxDelta, maxDelta);
					distance.x = Mathf.Clamp(distance.x * friction, -maxDelta, maxDelta);

					Vector3 tempRot = new Vector3(transform.localRotation.eulerAngles.x + distance.y,
						this.transform.localRotation.eulerAngles.y - distance.x, 0);

					float clampedX = Mathf.Clamp(tempRot.x, 330f, 359f);
					float clampedY = Mathf.Clamp(tempRot.y, Mathf.Repeat((rotationOrigin.eulerAngles.y - 30),360f),
						Mathf.Repeat((rotationOrigin.eulerAngles.y + 30),360f));

					transform.localRotation = Quaternion.Euler(clampedX, clampedY, 0);
				}
				else
				{
					firstTouchFreeMove = false;
				}

				savedMousePos = Input.mousePosition;
			}
			else
			{
				savedMousePos = Vector3.zero;
			}
		}

		/// <summary>
		/// Gates only the drag rotation in Update.
		/// </summary>
		public void SetEnabledMovement(bool isEnabled)
		{
			movementEnabled = isEnabled;
		}


		private System.Collections.IEnumerator LerpCamRotation(Quaternion position)
		{
			var moveTick = 0.0f;

			var startRotation = transform.localRotation;
			while (moveTick < 1.0f)
			{
				yield return new WaitForSeconds(0.01f);
				moveTick += 0.1f;
				transform.localRotation = Quaternion.Lerp(startRotation, position, moveTick);
			}
		}

		/// <summary>
		/// moveTick rises by 0.2 per step, so the camera reaches rotationOrigin after about five
		/// steps. Quaternion.Lerp clamps t at 1.
		/// </summary>
		public System.Collections.IEnumerator MoveCameraBackToOrigin()
		{
			var moveTick = 0.0f;

			var startRotation = transform.localRotation;
			while (moveTick < 1.0f)
			{
				yield return new WaitForSeconds(0.005f);
				moveTick += 0.2f;
				transform.localRotation = Quaternion.Lerp(startRotation, rotationOrigin, moveTick);
			}
		}
	}
}
