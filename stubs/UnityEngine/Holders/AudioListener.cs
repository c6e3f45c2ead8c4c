// Stand-in for UnityEngine's AudioListener.
namespace UnityEngine {
	public sealed class AudioListener : Behaviour {
	}
}
