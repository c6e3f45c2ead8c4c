using UnityEngine;

using Fenremex.App.AvatarShop;

namespace Fenremex.Start {

	/// <summary>
	/// Lays out the avatar buy pop-up as its prefab does: its bottom button stands in the bottom
	/// button holder, which the pop-up hides when the child cannot pay.
	/// </summary>
	public class AvatarBuyDialoguePopupLayout : MonoBehaviour {
		void Awake() {
			transform.Find("btnGoProfile").SetParent(GetComponent<AvatarBuyDialoguePopup>().holderBottomButton.transform, false);
		}
	}
}
