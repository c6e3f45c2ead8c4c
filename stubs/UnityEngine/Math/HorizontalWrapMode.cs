// Stand-in for UnityEngine's HorizontalWrapMode enum.
namespace UnityEngine {
	public enum HorizontalWrapMode {
		Wrap = 0,
		Overflow = 1
	}
}
