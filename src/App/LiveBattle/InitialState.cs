/*
 * Entry state of a live battle. Entering it leaves background mode, empties the playlist and
 * unloads unused assets. A start model from the bus stops the room's sound effects, plays the
 * start cue and joins the given room.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.App.LiveBattle;
using Fenremex.Core;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using Fenremex.App.Mission;
using Fenremex.Core.Logging;

namespace Fenremex.App.LiveBattle
{
	public class InitialState : AbstractState 
	{
		[Inject] ScreenHUD screenHUD;
		[Inject] MissionPlaylist missionPlaylist;
		[Inject] RoomManager roomManager;
		[Inject] LiveBattleAPI missionApi;
		[Inject] Bus bus;

		public InitialState( IStateManager stateManager ) : base(stateManager)
		{
		}

		public override void OnEnter ()
		{
			screenHUD.isInBackgroundMode = false;
			missionPlaylist.Flush ();

			Resources.UnloadUnusedAssets ();
		}

		[Subscribe("model://live-battle/start")]
		public void StartMission( RoomItemModel roomItemModel )
		{
			// A null start model is ignored, so no sound plays and no room is joined.
			if (roomItemModel == null)
			{
				return;
			}

			roomManager.StopAllSfx ();
			bus.Publish ("cmd://audio-sfx/play", "sfx://live-battle/quiz/start/joohoo");

			missionApi.JoinRoom ( roomItemModel );
		}
	}
}
