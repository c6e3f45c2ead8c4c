using UnityEngine;

using Fenremex.App.UI;

namespace Fenremex.Start {

	/// <summary>
	/// Holds the debugger screen prefab's value: its back button goes back to the profile.
	/// </summary>
	public class DebuggerScreenLayout : MonoBehaviour {
		void Awake() {
			CommandButton back = transform.Find("BackButton").GetComponent<CommandButton>();
			back.command = "cmd://navigation/back";
			back.audioClipName = "sfx://button/backward";
		}
	}
}
