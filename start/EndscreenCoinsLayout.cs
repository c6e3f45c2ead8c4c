using UnityEngine;

using Fenremex.App.Mission;

namespace Fenremex.Start {

	/// <summary>
	/// Gives the end screen's coin step its "+coins" message prefab, a prefab asset of its own as
	/// in the project rather than an object of the screen.
	/// </summary>
	public class EndscreenCoinsLayout : MonoBehaviour {
		void Awake() {
			GetComponent<MissionEndscreenCoinsManager>().RichMessageHook = Placeholder.Make<RichMessageScript>();
		}
	}
}
