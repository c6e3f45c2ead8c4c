// Stand-in for UnityEngine's KeyCode: the keys src reads.
namespace UnityEngine {
	public enum KeyCode {
		Escape = 27,
		M = 109,
		R = 114,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}
}
