// Stand-in for UnityEngine's RenderTextureFormat.
namespace UnityEngine {
	public enum RenderTextureFormat {
		ARGB32 = 0
	}
}
