/*
 * Runs on the world camera and handles aiming and launching. EnableAimBeam parks a pool of
 * aimBeamPrecision spheres off-screen and starts two coroutines that run while aimBeamOn is true.
 * AimBeam redraws the predicted arc every 0.01 seconds while the mouse is held and the hitbox is
 * drawn. AnimateBeam advances animatorIndex every 0.05 seconds so that the dots appear to travel
 * along the arc. Shoot applies the same rotation and force as the preview to a new projectile,
 * then parks the spheres again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Fenremex.App.Catapult
{
	public class CatapultProjectileShooter : MonoBehaviour
	{
		/// <summary>
		/// In the camera's frame: 2 up and 8 forward. As a VelocityChange this ignores mass, giving
		/// a launch speed of about 8.25.
		/// </summary>
		private Vector3 projectileForce = new Vector3(0, 2, 8);

		private Rigidbody projectileRigid;
		private List<GameObject> projectileList = new List<GameObject>();

		public GameObject projectilePrefab;

		public Transform world;

		private CatapultPlayer catapultPlayer;
		private Camera cam;
		private CatapultWorldCamera cameraController;

		//AIM BEAM
		public GameObject aimSpherePrefab;

		private bool aimBeamOn = true;
		private List<GameObject> aimSphereList;
		/// <summary>
		/// Mouse x maps to a yaw between +20 and −20 degrees.
		/// </summary>
		private float mouseXAimMultiplier = 40;
		private int aimBeamPrecision = 10;
		/// <summary>
		/// The arc is simulated for aimBeamPrecision * step = 100 physics steps, and one sphere is
		/// shown per group of step samples.
		/// </summary>
		private int step = 10;
		private int animatorIndex = 0;
		/// <summary>
		/// Spheres are parked far away instead of being deactivated.
		/// </summary>
		private Vector3 aimSphereObjectPoolPosition = new Vector3(10000, 10000, 10000);

		private void Awake()
		{
			cam = GetComponent<Camera>();
			cameraController = GetComponent<CatapultWorldCamera>();
		}

		public void SetPlayer(CatapultPlayer catapultPlayer)
		{
			this.catapultPlayer = catapultPlayer;
		}

		public CatapultPlayer GetCatapultPlayer()
		{
			return catapultPlayer;
		}

		public void EnableAimBeam()
		{
			aimBeamOn = true;
			aimSphereList = new List<GameObject>();
			InstantiateSpheres(catapultPlayer.transform);

			StartCoroutine(AimBeam());
			StartCoroutine(AnimateBeam());
		}

		public void Shoot(Transform parent)
		{
			//instantiate
			Transform go = Instantiate(projectilePrefab.transform);
			go.SetParent(parent, true);

			go.transform.position = cam.ScreenToWorldPoint(catapultPlayer.initProjectilePositionOnScreen);

			projectileRigid = go.GetComponent<Rigidbody>();
			projectileRigid.isKinematic = false;
			// The camera rotation turns the base force first, then the mouse yaw turns it around
			// world up.
			projectileRigid.AddForce(GetMouseRotation() * transform.rotation * projectileForce, ForceMode.VelocityChange);

			projectileList.Add(go.gameObject);

			cameraController.SetEnabledMovement(false);

			//DEATH
			foreach (var aimSphere in aimSphereList)
			{
				aimSphere.transform.position = aimSphereObjectPoolPosition;
			}
		}

		Quaternion GetMouseRotation()
		{
			//temp projection on x 
			var point = cam.ScreenToViewportPoint(new Vector3(Input.mousePosition.x, 0, 0));

			// Example: the mouse at 75% of the width gives 30, minus 20 = 10, so the yaw is −10. A
			// mouse position outside the screen clamps to ±20.
			var xMouseRot = Mathf.Clamp(point.x * mouseXAimMultiplier, 0, mouseXAimMultiplier);
			var xMouseRotAdj = xMouseRot - mouseXAimMultiplier / 2;

			Quaternion mouseRot = Quaternion.Euler(new Vector3(0, -xMouseRotAdj, 0));

			return mouseRot;
		}

		private void DrawTrajectory()
		{
			var airResistance = 0.3f;

			var pos = cam.ScreenToWorldPoint(catapultPlayer.initProjectilePositionOnScreen);

			var velocity = GetMouseRotation() * transform.rotation * projectileForce;
			var tempPos = pos;
			for (int i = 0; i < aimBeamPrecision * step; i++)
			{
				// Example: with step 10 and animatorIndex 3, samples 3, 13, …, 93 fill spheres 0
				// to 9.
				if (i % step == animatorIndex)
				{
					DrawSphere(tempPos, (i / step));
				}

				//update trajectory
				var t = Time.fixedDeltaTime;
				velocity += Physics.gravity * t;
				// The preview applies its own drag of 0.3 per second on top of gravity, stepping
				// by the fixed timestep.
				velocity *= Mathf.Clamp01(1.0f - airResistance * t);
				tempPos += velocity * t;
			}
		}

		void Update()
		{
			if (Input.GetMouseButton(0))
			{
				if (catapultPlayer.catapultClickHitbox.isDrawn == true)
				{
					// While dragging, the slingshot yaw follows the mouse relative to the
					// slingshot's origin rotation.
					catapultPlayer.slingshotModel.transform.rotation =
						catapultPlayer.modelOriginRotation * GetMouseRotation();
				}
			}
		}

		private void DrawSphere(Vector3 position, int index)
		{
			var go = aimSphereList[index];
			go.transform.position = position;

			var sphere = go.GetComponent<CatapultAimSphere>();
			sphere.SetColorByIndex(index, aimBeamPrecision);
		}

		private void InstantiateSpheres(Transform parent)
		{
			for (int i = 0; i < aimBeamPrecision; i++)
			{
				var go = Instantiate(aimSpherePrefab);
				go.transform.SetParent(parent, true);

				go.transform.position = aimSphereObjectPoolPosition;
				// The list holds i items at this point, so Insert(i) appends.
				aimSphereList.Insert(i, go);
			}
		}

		IEnumerator AnimateBeam()
		{
			while (aimBeamOn)
			{
				animatorIndex++;
				// Wraps animatorIndex back into 0 to 9.
				animatorIndex = (int) Mathf.Repeat(animatorIndex, aimBeamPrecision);

				yield return new WaitForSeconds(.05f);
			}
		}

		IEnumerator AimBeam()
		{
			while (aimBeamOn)
			{
				if (Input.GetMouseButton(0))
				{
					if (catapultPlayer.catapultClickHitbox.isDrawn == true)
					{
						DrawTrajectory();
					}
				}

				yield return new WaitForSeconds(.01f);
			}
		}
	}
}
