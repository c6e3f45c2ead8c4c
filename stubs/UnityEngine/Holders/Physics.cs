// Stand-in for UnityEngine's Physics: there is no simulation; a ray is only tested against the live boxes (BoxCollider, axis-aligned, centred on its object) on the layers asked for.
using System;

namespace UnityEngine {
	public class Physics {
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (GameObject go in GameObject.live.ToArray()) {
				if (go.isDestroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !box.enabled) continue;
				Vector3 scale = go.transform.lossyScale;
				Vector3 half = new Vector3(box.size.x * scale.x, box.size.y * scale.y, box.size.z * scale.z) * 0.5f;
				float distance = Enter(origin, direction.normalized, go.transform.position, half);
				if (distance <= nearest) {
					nearest = distance;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// How far along the ray it enters the box (0 when it starts inside); infinity when it misses.
		/// </summary>
		private static float Enter(Vector3 origin, Vector3 direction, Vector3 centre, Vector3 half) {
			float[] o = { origin.x - centre.x, origin.y - centre.y, origin.z - centre.z };
			float[] d = { direction.x, direction.y, direction.z };
			float[] h = { half.x, half.y, half.z };
			float near = 0f, far = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++) {
				if (Math.Abs(d[axis]) < 1e-6f) {
					if (Math.Abs(o[axis]) > h[axis]) return float.PositiveInfinity;
					continue;
				}
				float t1 = (-h[axis] - o[axis]) / d[axis], t2 = (h[axis] - o[axis]) / d[axis];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : float.PositiveInfinity;
		}
	}
}
