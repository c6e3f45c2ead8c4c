// Stand-in for UnityEngine's Rigidbody2D: its values are kept; forces have no effect, there is no physics.
namespace UnityEngine {
	public sealed class Rigidbody2D : Component {
		public float gravityScale { get; set; } = 1f;

		public void AddForce(Vector2 force) {
		}

		public void AddForce(Vector2 force, ForceMode2D mode) {
		}
	}
}
