/*
 * Leaderboard phase of a live battle. On entry it prepares the playlist's current item if the
 * playlist has not ended, then shows the leaderboard screen once per stay; OnExit clears that
 * flag. It reports finished coin-shower animations and leaderboard time-outs to the server over
 * the websocket. A next-round message shows the countdown screen.
 */
using SimpleJson;
using Fenremex.Core.IOC;
using Fenremex.App.Mission;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using Fenremex.Core.Services.Audio;
using Fenremex.Core.Services.Debug;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using Fenremex.Core;
using Fenremex.Core.Services;
using Fenremex.Core.Services.Analytics;

namespace Fenremex.App.LiveBattle
{
	public class LeaderboardState : AbstractState
	{
		[Inject] MissionPlaylist missionPlaylist;
		[Inject] RoomManager roomManager;
		[Inject] RoomModel roomModel;
		[Inject] Bus bus;
		[Inject] ScreenHUD screenHUD;

		private bool isAlreadyInLeaderboard = false;

		public LeaderboardState( IStateManager stateManager ) : base(stateManager)
		{
		}

		public bool IsNewRoundScreen
		{
			get;
			set;
		}

		public override void OnEnter()
		{
			// Preparing runs on every entry, even when the screen is already showing.
			if (!missionPlaylist.IsEnd)
			{
				PlayItem currentItem = missionPlaylist.currentItem;
				currentItem.Prepare (null);
			}

			// This stops the screen from being shown again if OnEnter runs a second time before
			// OnExit.
			if (isAlreadyInLeaderboard)
			{
				return;
			}

			stateManager.ShowLeaderboardScreen ();
			isAlreadyInLeaderboard = true;
		}

		public override void OnExit()
		{
			isAlreadyInLeaderboard = false;
			roomManager.OnLeaderboardShowEnd ();
		}

		[Subscribe("cmd://live-battle/coinshower/end")]
		public void EndOfCoinShower()
		{
			// The packet holds action, node_id and an empty msg object, and it is serialised to a
			// string for the websocket.
			JsonObject packetObj = new JsonObject ();
			packetObj.Add ("action", "end_animation_done");
			packetObj.Add ("node_id", roomModel.node_id);
			JsonObject msgObj = new JsonObject ();
			packetObj.Add ("msg", msgObj);

			bus.Publish ("cmd://websocket/send", packetObj.ToString());
		}

		[Subscribe("cmd://live-battle/room-next-round")]
		public void OnNextRound()
		{
			IsNewRoundScreen = true;
			screenHUD.isInBackgroundMode = false;
			stateManager.ShowCountdownScreen ();
			roomManager.StopAllSfx ();
		}

		[Subscribe("cmd://live-battle/header/room/time-up")]
		public void OnLeaderBoardTimeOut()
		{
			JsonObject packetObj = new JsonObject ();
			packetObj.Add ("action", "leader_board_done");
			packetObj.Add ("node_id", roomModel.node_id);
			JsonObject msgObj = new JsonObject ();
			packetObj.Add ("msg", msgObj);

			bus.Publish ("cmd://websocket/send", packetObj.ToString());
		}
	}
}
