// Stand-in for UnityEngine's TouchScreenKeyboardType.
namespace UnityEngine {
	public enum TouchScreenKeyboardType {
		Default = 0,
		NumberPad = 4
	}
}
