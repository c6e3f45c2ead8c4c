using UnityEngine;

using Fenremex.App.LiveBattle;

namespace Fenremex.Start {

	/// <summary>
	/// Holds the leaderboard row prefab's value: the row's animator is the one on the row itself,
	/// whose clips call the row's End*Sequence methods.
	/// </summary>
	public class LiveBattlePlayerLayout : MonoBehaviour {
		void Awake() {
			GetComponent<LiveBattlePlayer>().animator = GetComponent<Animator>();
		}
	}
}
