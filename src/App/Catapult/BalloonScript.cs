using UnityEngine;

namespace Fenremex.App.Catapult
{
	/// <summary>
	/// Pushes upward each physics step with a force of CounterGrav times gravity magnitude.
	/// </summary>
	public class Balloonscript : MonoBehaviour
	{
		public float CounterGrav = 1;
		private float BalDistance;
		private Vector3 LocalBalPos;
		private Vector3 WorldBalPos;
		private Vector3 LocalPlankPos;
		private Vector3 WorldPlankPos;

		void Start()
		{
			// A factor of 1 cancels gravity for a rigidbody of mass 1.
			CounterGrav *= Physics.gravity.magnitude; // adjust to values set in Physics component
		}

		void FixedUpdate()
		{
			GetComponent<Rigidbody>().AddForce(Vector3.up * CounterGrav); // counters gravitational pull
		}
	}
}
