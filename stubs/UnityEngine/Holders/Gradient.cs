// Stand-in for UnityEngine's Gradient: an opaque colour ramp set in the editor; nothing reads it here.
using System;

namespace UnityEngine {
	[Serializable]
	public class Gradient {
	}
}
