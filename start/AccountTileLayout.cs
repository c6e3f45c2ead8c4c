using UnityEngine;

namespace Fenremex.Start {

	/// <summary>
	/// Lays out an account tile as its prefab does: each of its two buttons sits in a holder of
	/// its own, which the tile shows or hides with the button.
	/// </summary>
	public class AccountTileLayout : MonoBehaviour {
		void Awake() {
			Holders.Hold(transform, "LoginToWebAccount", "Holder");
			Holders.Hold(transform, "Logout", "Holder");
		}
	}
}
