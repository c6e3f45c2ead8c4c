using UnityEngine;

using Fenremex.App.SplashBattle;

namespace Fenremex.Start {

	/// <summary>
	/// Holds the splash battle header prefab's value: its away panel shows the opponent. It wakes
	/// before the panels below it, which read the value as they wake.
	/// </summary>
	public class SplashBattleHeaderLayout : MonoBehaviour {
		void Awake() {
			GetComponent<SplashBattleHeader>().awayPanel.iamAwayPlayer = true;
		}
	}
}
