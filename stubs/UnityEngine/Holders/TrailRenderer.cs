// Stand-in for UnityEngine's TrailRenderer.
namespace UnityEngine {
	public sealed class TrailRenderer : Renderer {
	}
}
