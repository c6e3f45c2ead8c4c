using UnityEngine;

namespace Fenremex.Start {

	/// <summary>
	/// Puts a child of a prefab in an object of its own, as prefabs hold the parts that a
	/// component shows or hides by switching their parent on and off.
	/// </summary>
	internal static class Holders {
		internal static void Hold(Transform parent, string child, string holderSuffix) {
			Transform held = parent.Find(child);
			GameObject holder = new GameObject(child + holderSuffix);
			holder.transform.SetParent(parent, false);
			held.SetParent(holder.transform, false);
		}
	}
}
