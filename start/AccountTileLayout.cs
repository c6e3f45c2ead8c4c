using UnityEngine;

namespace Fenremex.Start {

	/// <summary>
	/// Lays out an account tile as its prefab does: each of its two buttons sits in a holder of
	/// its own, which the tile shows or hides with the button.
	/// </summary>
	public class AccountTileLayout : MonoBehaviour {
		void Awake() {
			Hold(transform);
		}

		internal static void Hold(Transform tile) {
			Holders.Hold(tile, "LoginToWebAccount", "Holder");
			Holders.Hold(tile, "Logout", "Holder");
		}
	}
}
