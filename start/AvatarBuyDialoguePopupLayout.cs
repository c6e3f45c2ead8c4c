using UnityEngine;

using Fenremex.App.AvatarShop;

namespace Fenremex.Start {

	/// <summary>
	/// Lays out the avatar buy pop-up as its prefab does: its parts stand in the body, which the
	/// pop-up hides on close; the progress bar stands in the progress holder and the bottom button in
	/// the bottom button holder, which the pop-up shows one at a time.
	/// </summary>
	public class AvatarBuyDialoguePopupLayout : MonoBehaviour {
		void Awake() {
			AvatarBuyDialoguePopup popup = GetComponent<AvatarBuyDialoguePopup>();
			transform.Find("progressBar").SetParent(popup.holderProgress.transform, false);
			transform.Find("btnGoProfile").SetParent(popup.holderBottomButton.transform, false);
			foreach (string part in new[] { "lblDescription", "avatarItem", "btnClose", "holderProgress", "holderBottomButton" }) {
				transform.Find(part).SetParent(popup.holderBody.transform, false);
			}
		}
	}
}
