// Stand-in for Spine.Unity's SkeletonRenderer: a component holding its Skeleton; nothing is drawn.
using UnityEngine;

namespace Spine.Unity {
	public class SkeletonRenderer : MonoBehaviour {
		public Skeleton skeleton = new Skeleton();
	}
}
