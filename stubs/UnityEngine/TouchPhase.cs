// Stand-in for UnityEngine's TouchPhase.
namespace UnityEngine {
	public enum TouchPhase {
		Began = 0,
		Moved = 1,
		Ended = 3
	}
}
