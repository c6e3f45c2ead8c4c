// Stand-in for Spine.Unity's SkeletonDataAsset (the skeleton's data asset; nothing of it is read).
namespace Spine.Unity {
	public class SkeletonDataAsset : UnityEngine.ScriptableObject {
	}
}
