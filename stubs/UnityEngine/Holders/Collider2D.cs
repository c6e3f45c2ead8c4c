// Stand-in for UnityEngine's Collider2D: a 2D shape for a physics that is not simulated here.
namespace UnityEngine {
	public class Collider2D : Behaviour {
	}
}
