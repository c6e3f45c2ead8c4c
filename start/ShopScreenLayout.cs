using UnityEngine;

namespace Fenremex.Start {

	/// <summary>
	/// Gives each of the shop screen's two grids a holder of its own, as its prefab does: the
	/// screen shows a tab by switching that grid's parent on and off.
	/// </summary>
	public class ShopScreenLayout : MonoBehaviour {
		void Awake() {
			Holders.Hold(transform, "avatarGrid", "Holder");
			Holders.Hold(transform, "goodieGrid", "Holder");
		}
	}
}
