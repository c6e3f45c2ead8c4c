// Stand-in for UnityEngine's BoxCollider2D.
namespace UnityEngine {
	public sealed class BoxCollider2D : Collider2D {
	}
}
