// Stand-in for UnityEngine's ForceMode2D enum.
namespace UnityEngine {
	public enum ForceMode2D {
		Force = 0,
		Impulse = 1
	}
}
