/*
 * Pushes the rigidbody with MovementForce along its own local axes every physics step, then scales
 * its velocity by CustomDamp and clears its angular velocity. Update keeps only the yaw of the
 * rotation.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
	public class Boardpropulsion : MonoBehaviour
	{
		public float CustomDamp = 0.5f;
		public float CustomADamp = 0.5f;
		private Vector3 CurrentVel;
		private Vector3 CurrentAVel = Vector3.zero;
		private Vector3 PointatVec;
		private Rigidbody rb;
		private GameObject ConnectedObject;
		public Vector3 MovementForce = Vector3.zero;

		void Start()
		{
			rb = GetComponent<Rigidbody>();
			// A centre of mass 5 units below the origin makes the body harder to tip over.
			rb.centerOfMass = new Vector3(0, -5, 0);
		}

		void Update()
		{
			transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
		}

		void FixedUpdate()
		{
			rb.AddRelativeForce(MovementForce);

			if (rb != null)
			{
				CurrentVel = rb.velocity;
				rb.velocity = CurrentVel * CustomDamp;
				rb.angularVelocity = CurrentAVel * CustomADamp;
			}
		}
	}
}
