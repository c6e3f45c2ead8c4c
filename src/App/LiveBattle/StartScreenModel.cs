/*
 * Names a room's start screen. IsToLeaderboard is true only for the leaderboard screen value.
 */
using System;


namespace Fenremex.App.LiveBattle
{
	[Serializable]
	public class StartScreenModel {
	  public string id;
	  public string screen;

	  public bool IsToLeaderboard {
	  get{ return this.screen == "leader_board_screen"; }
	  }
	}

}
