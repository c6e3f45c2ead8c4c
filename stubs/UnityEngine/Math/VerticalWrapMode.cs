// Stand-in for UnityEngine's VerticalWrapMode enum.
namespace UnityEngine {
	public enum VerticalWrapMode {
		Truncate = 0,
		Overflow = 1
	}
}
