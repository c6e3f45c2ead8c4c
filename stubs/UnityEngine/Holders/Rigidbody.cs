// Stand-in for UnityEngine's Rigidbody: its values are kept; forces have no effect, there is no physics.
namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public Vector3 centerOfMass { get; set; }
		public bool isKinematic { get; set; }
		public bool detectCollisions { get; set; } = true;

		public void AddForce(Vector3 force) {
		}

		public void AddForce(Vector3 force, ForceMode mode) {
		}

		public void AddRelativeForce(Vector3 force) {
		}
	}
}
