using UnityEngine;

using Fenremex.App.UI;

namespace Fenremex.Start {

	/// <summary>
	/// Lays out the HUD's error panel as its prefab does: the stop button sits in a holder of its
	/// own and the retry button in the retry holder, which the panel shows or hides with the button.
	/// </summary>
	public class ErrorMessagePanelLayout : MonoBehaviour {
		void Awake() {
			Holders.Hold(transform, "abort", "Holder");
			transform.Find("retry").SetParent(GetComponent<ErrorMessagePanel>().retryHolder.transform, false);
		}
	}
}
