using UnityEngine;

namespace Fenremex.Start {

	/// <summary>
	/// Lays out an account tile as its prefab does: each of its two buttons sits in a holder of
	/// its own, which the tile shows or hides with the button.
	/// </summary>
	public class AccountTileLayout : MonoBehaviour {
		void Awake() {
			Hold("LoginToWebAccount");
			Hold("Logout");
		}

		void Hold(string button) {
			Transform held = transform.Find(button);
			GameObject holder = new GameObject(button + "Holder");
			holder.transform.SetParent(transform, false);
			held.SetParent(holder.transform, false);
		}
	}
}
