/*
 * Handles the slingshot side of a shot. Initialize links this player to the world camera's shooter
 * and to the screen, then spawns a held projectile, starts the aim beam and enables aiming. A
 * mouse release in the Ready state while the hitbox is drawn fires a shot: it hides the held
 * projectile, notifies the screen and has the shooter launch a new physics projectile.
 * ReturnToBase lerps the slingshot and the camera back to their saved rotations.
 */
using System.Collections;
using Fenremex.Core.IOC;
using UnityEngine;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.Catapult

{
	public class CatapultPlayer : MonoBehaviourV2
	{
		public GameObject catapult;
		public GameObject slingshotModel;
		public GameObject projectilePrefab;
		public Transform projectileHolder;
		public CatapultClickHitbox catapultClickHitbox;
		private GameObject projectile;

		public Vector3 initProjectilePositionOnScreen;

		private Vector3 projectileScale = new Vector3(0.3f, 0.3f, 0.3f);

		public Animator catapultAnimator;
		public AudioSource catapultReleaseAudio;

		public Quaternion modelOriginRotation;

		public Camera cameraCatapult;

		private CatapultProjectileShooter projectileShooter;
		private CatapultScreen catapultParent;
		private CatapultWorldCamera parentWorldCamera;


		protected override void AfterAwake()
		{
			//save rotation of slingshot as a origin rotation we will lerp to when resetting
			modelOriginRotation = slingshotModel.transform.rotation;
		}

		public void Initialize(Transform parent, CatapultWorldCamera worldCamera, CatapultScreen catapultParent)
		{
			// initial set up
			gameObject.transform.SetParent(parent);
			parentWorldCamera = worldCamera;
			this.catapultParent = catapultParent;
			// The shooter must sit on the world camera's GameObject. SetPlayer has to run before
			// OnCatapultReposition, because EnableAimBeam parents the beam spheres to this
			// player's transform.
			projectileShooter = parentWorldCamera.GetComponent<CatapultProjectileShooter>();
			projectileShooter.SetPlayer(this);
			OnCatapultReposition();
		}

		public void OnCatapultReposition()
		{
			//spawn projectile
			projectile = Instantiate(projectilePrefab);
			projectile.transform.SetParent(projectileHolder);
			projectile.transform.localPosition = Vector3.zero;
			projectile.transform.localScale = projectileScale;

			projectileShooter.EnableAimBeam();
			// Measured with cameraCatapult but turned back into a world point with the world
			// camera's Camera in the shooter, both to place the shot and to start the trajectory
			// preview.
			initProjectilePositionOnScreen = cameraCatapult.WorldToScreenPoint(projectile.transform.position);

			EnableMovement(true);
		}

		/// <summary>
		/// Also reachable through the bus topic. It switches camera drag and hitbox dragging
		/// together.
		/// </summary>
		[Subscribe("cmd://catapult/player/movement/set")]
		public void EnableMovement(bool isEnabled)
		{
			parentWorldCamera.SetEnabledMovement(isEnabled);
			catapultClickHitbox.SetEnabledMovement(isEnabled);
		}

		public Vector3 GetCurrentProjectilePositionOnScreen()
		{
			return cameraCatapult.WorldToScreenPoint(projectile.transform.position);
		}

		public void ReturnToBase()
		{
			StartCoroutine(MoveSlingshotToOrigin());
			StartCoroutine(parentWorldCamera.MoveCameraBackToOrigin());
		}

		/// <summary>
		/// moveTick rises by 0.05 per step, so the rotation reaches the origin after about twenty
		/// steps. Each step waits at least 0.01 seconds, and Quaternion.Lerp clamps t at 1.
		/// </summary>
		private IEnumerator MoveSlingshotToOrigin()
		{
			var moveTick = 0.0f;

			var startModelRotation = slingshotModel.transform.rotation;
			while (moveTick < 1.0f)
			{
				//NOT an error, this just needs to be here for some weird reason
				yield return new WaitForSeconds(0.01f);
				moveTick += 0.05f;

				//rotate model back
				slingshotModel.transform.rotation =
					Quaternion.Lerp(startModelRotation, modelOriginRotation, moveTick);
			}
		}

		void Update()
		{
			// GetMouseButtonUp is true only on the frame of release. Clearing isDrawn stops the
			// shooter's trajectory drawing and slingshot rotation, since both check isDrawn.
			if (CatapultScreen.currentGameState == CatapultGameState.Ready && Input.GetMouseButtonUp(0))
			{
				if (catapultClickHitbox.isDrawn == true)
				{
					catapultClickHitbox.SetEnabledMovement(false);
					catapultParent.Shoot();
					catapultReleaseAudio.Play();
					catapultClickHitbox.isDrawn = false;
					// The held projectile is only hidden. The flying shot is a separate instance
					// created by the shooter.
					projectile.SetActive(false);
					projectileShooter.Shoot(transform);
				}
			}
		}
	}
}
