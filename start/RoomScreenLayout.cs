using UnityEngine;

using Fenremex.App.LiveBattle;

namespace Fenremex.Start {

	/// <summary>
	/// Holds the room screen prefab's value: its leaderboard has a slot for each player a room
	/// takes.
	/// </summary>
	public class RoomScreenLayout : MonoBehaviour {
		void Awake() {
			GetComponent<RoomScreen>().maxPlayerNumber = 8;
		}
	}
}
