using UnityEngine;

using Fenremex.App.UI;

namespace Fenremex.Start {

	/// <summary>
	/// Holds the parent home prefab's accounts button, which opens the accounts overview.
	/// </summary>
	public class ParentHomeLayout : MonoBehaviour {
		void Awake() {
			GameObject accounts = new GameObject("accountsButton");
			accounts.AddComponent<RectTransform>().SetParent(transform, false);
			CommandButton button = accounts.AddComponent<CommandButton>();
			button.command = "cmd://parent/account-overview";
			button.audioClipName = "sfx://button/forward";
		}
	}
}
