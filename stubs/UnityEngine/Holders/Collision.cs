// Stand-in for UnityEngine's Collision: what OnCollisionEnter receives; made only by whoever simulates a hit.
namespace UnityEngine {
	public class Collision {
		public Collision(Collider collider, ContactPoint[] contacts) {
			this.collider = collider;
			this.contacts = contacts;
		}

		public Collider collider { get; private set; }
		public ContactPoint[] contacts { get; private set; }

		public GameObject gameObject {
			get { return collider == null ? null : collider.gameObject; }
		}
	}
}
