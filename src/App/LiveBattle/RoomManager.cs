/*
 * Drives a live battle room. Socket and UI commands arrive on the bus and update the shared
 * RoomModel and its players. The resulting list animations go through the WssQueueScheduler one at
 * a time, and each animation's end message calls Consume to release the next one. Advancing to the
 * next question needs three things: all players have answered, the queue is idle, and the current
 * player's result has been absorbed. isAnimating decides whether changes are queued for the UI or
 * only stored. Rewards that arrive before the current player's result are held and processed once
 * it lands.
 */
using Fenremex.Core.Network;
using Fenremex.Core.Modelize;
using Fenremex.Core.IOC;
using UnityEngine;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using Fenremex.Core.DataStructures;
using Fenremex.Core;
using UnityEngine.UI;
using Fenremex.Core.Logging;
using Fenremex.Core.i18n;
using System;
using Fenremex.Core.ObjectPooling;
using Fenremex.Core.Communicators;
using Fenremex.Core.DynamicScreen;

namespace Fenremex.App.LiveBattle
{
	[Singleton]
	public class RoomManager : BaseAPIManager
	{
		Bus bus;
		RoomModel roomModel;

		[Inject] ITimelineManager timeline; 
		IModelizer modelizer;
		/// <summary>
		/// RefreshUI sets this, and the time-up or reward-end steps clear it. While it is false,
		/// model changes are stored but no list animation is queued.
		/// </summary>
		public bool isAnimating = false;
		bool allAnswered = false;
		bool _ignoreNextMainUserUpdate = false;
		public bool isLeaving = false;
		PlayerUpdateModel currentPlayerUpdateModel;
		/// <summary>
		/// Must be assigned before AbsorbForCurrentPlayer or the rect getters are called, since
		/// they dereference it.
		/// </summary>
		public RoomScreen roomScreen;
		internal WssQueueScheduler<object> queueManager;
		/// <summary>
		/// Set when the current player's result is applied. Held rewards and the next-question
		/// check both wait on it.
		/// </summary>
		public bool isXpAbsorbed = false;
		JsonObject playerRewardsJson;
		/// <summary>
		/// Pool of update records used by OnPlayerUpdated. Each record is resolved, filled and
		/// reset within a single call.
		/// </summary>
		public PoolManager<PlayerUpdateModel> pm = new PoolManager<PlayerUpdateModel>(50);

		[Inject]
		public RoomManager (Bus bus,
			[Inject("SafestOAuth2")]
			IApiService apiService,
			[Inject("ImageCache20")]
			IImageDownloader imageDownloader, 
		    [Inject]
			WssQueueScheduler<object> queueManager,
			[Inject]
			IModelizer modelizer,
			[Inject]
			RoomModel roomModel,
			ScreenHUD screenHUD)
			:
			base(screenHUD, apiService, imageDownloader)
		{
			this.bus = bus;
			this.queueManager = queueManager;
			this.modelizer = modelizer;
			this.roomModel = roomModel;
			// Registering makes the Subscribe-marked methods receive bus messages.
			bus.Register(this);
		}

		[Subscribe("cmd://live-battle/room/avatars-ready")]
		public void WhenJoinedRoomWSSResponse(RoomModelLite players)
		{
			foreach (PlayerModel user in players.players_json)
			{
				// A player already in the room is not added again, but the incoming object still
				// gets its avatar sprite from the downloader.
				roomModel.TryAddPlayer(user);
				user.avatar_url_sprite = imageDownloader.GetImage(user.avatar_url);
			}

			// A new mission triggers a full room entry, while the same mission only updates the
			// existing view.
			if (roomModel.isDifferentMission)
			{
				bus.Publish("cmd://live-battle/ui/room/enter");
			}
			else
			{
				bus.Publish("cmd://live-battle/ui/room/update");
			}
		}

		[Subscribe ("cmd://live-battle/start")]
		public void OnRoomEnter (RoomItemModel model)
		{
			var eventData = new LiveBattleStatJoinClicked(model.subject_code, model.players_count, model.coins);
			bus.Publish("cmd://analytics/log-event", eventData.AsDictionary());

			// Clears the previous room's players and pending animations before storing the new id.
			// Resetting isLeaving turns kickout detection back on.
			FlushRoomModel();
			queueManager.Clean();
			roomModel.id = model.id;
			isLeaving = false;

			bus.Publish("model://live-battle/start", model);
		}

		[Subscribe ("cmd://live-battle/room/update")]
		public void OnRoomUpdate (JsonObject obj)
		{
			// Merges the incoming fields into the singleton room in place.
			modelizer.Modelize<RoomModel>(roomModel, obj);

			if (isAnimating)
			{
				bus.Publish("cmd://live-battl/room/ui/header/update");
			}
		}

		public void FlushRoomModel ()
		{
			roomModel.Cleanup();
		}

		public void RefreshUI ()
		{
			// Animating is switched on before sorting and refreshing, so every change from here on
			// queues an animation.
			isAnimating = true;
			roomModel.SortPlayers();
			bus.Publish("cmd://live-battle/ui/room/refresh");
		}

		[Subscribe("cmd://live-battle/player")]
		public void OnPlayerAdded(JsonObject modelObj)
		{
			PlayerModel model = modelizer.Modelize<PlayerModel>(modelObj);

			// A new id is inserted and its avatar downloaded. A known id only queues an avatar
			// refresh.
			if (roomModel.TryAddPlayer(model))
			{
				if (isAnimating)
				{
					// The add is queued before the download ends, so the row appears first and a
					// later queued command fills in its avatar.
					queueManager.Enqueue("cmd://live-battle/ui/player/add", new ListUpdateModel() { user = model , newPosition = roomModel.players.IndexOf(model) } );
				}

				Batch batch = new Batch(new string[] { model.avatar_url },
					() =>
					{
						OnUserAddAvatarComplete(model);
					});

				imageDownloader.Download(batch);
			}
			else
			{
				if (isAnimating)
				{
					queueManager.Enqueue("cmd://live-battle/ui/player/update-avatar", new ListUpdateModel() { user = model, newPosition = roomModel.players.IndexOf(model) });
				}
			}
		}

		void OnUserAddAvatarComplete(PlayerModel model)
		{
			model.avatar_url_sprite = imageDownloader.GetImage(model.avatar_url);
			if (isAnimating)
			{
				queueManager.Enqueue("cmd://live-battle/ui/player/update-avatar", new ListUpdateModel() { user = model, newPosition = roomModel.players.IndexOf(model) });
			}
		}

		[Subscribe("cmd://live-battle/current-player-update")]
		public void OnCurrentPlayerUpdated(PlayerUpdateModel model)
		{
			bus.Publish("cmd://audio-sfx/play", "sfx://live-battle/end-screen/loop/waiting-for-players");

			lh.Debug("OnCurrentPlayerUpdated");
			// Marks the current player's result as absorbed. This lets held rewards and the
			// next-question check proceed.
			isXpAbsorbed = true;

			currentPlayerUpdateModel = model;
			PlayerModel pModel = UpdatePlayerModel( currentPlayerUpdateModel);
			PreparePlayerUpdatedAnimation(pModel);

			lh.Debug("RoomManager: Current player update model with delta coins: {0}", model.delta_coins);
			lh.Debug("RoomManager: Current player model with delta points: {0}", model.delta_points);

			// Reset only after its values have been copied into the player model.
			model.Release();

			if (playerRewardsJson != null)
			{
				// Rewards that arrived while the result was pending are handled now.
				ProcessPlayersRewards(playerRewardsJson);
			}
		}

		[Subscribe("cmd://live-battle/player-update")]
		public void OnPlayerUpdated(JsonObject modelObj)
		{
			if ((string)modelObj["id"] == roomModel.current_player_id)
			{
				//The last socket update will have last question index, that shouldn't be used to update current player
				//Because current player is updating as soon as player hits the answer button
				//If this is not checked some time, current player might get updated twice, because animation is not over yet
				//so for this particular update, we must not update current player, cause if we do, the player who
				// hits the answer button will get updated twice. 
				//It will be updated once as soon as he hits the button, then it will be updated because his delta xp is added.
				if (!isXpAbsorbed)
				{
					return;
				}
			}

			// The pooled record is filled, applied to the player and reset within this call, so
			// nothing keeps it afterwards.
			PlayerUpdateModel model = pm.Resolve();
			model.Init_Ctor(modelObj);

			var playerModel = UpdatePlayerModel(model);
			PreparePlayerUpdatedAnimation(playerModel);

			model.Release();
		}

		[Subscribe("cmd://live-battle/player-delete")]
		public void OnPlayerDeleted(string playerId)
		{
			PlayerModel player = null;

			if (!roomModel.TryGetPlayer(playerId, out player))
			{
				lh.Warning("We could not delete the player, because the id is not present in cache id: {0}", playerId);
				return;
			}

			// When the deleted id is the current user and they are not leaving, the kickout popup
			// is shown and the player stays in the list.
			if (CheckCurrentPlayerKickout(playerId))
			{
				return;
			}

			// The old index is read before removal so the UI knows which row to animate out.
			int oldIndex = roomModel.players.IndexOf(player);
			roomModel.TryDeletePlayer(player.id);

			if (isAnimating)
			{
				queueManager.Enqueue("cmd://live-battle/ui/player/delete", new ListUpdateModel() { user = player, oldPosition = oldIndex});
			}
		}

		public bool CheckCurrentPlayerKickout(string playerId)
		{
			bool currentPlayerCheck = roomModel.currentPlayer.id == playerId && !isLeaving;

			if (currentPlayerCheck)
			{
				bus.Publish("cmd://live-battle/room/kickout/popup/open");
				bus.Publish("model://live-battle/room/kickout/popup", roomModel.currentPlayer.display_name);
			}

			return currentPlayerCheck;
		}

		[Subscribe("cmd://live-battle/room-rewards")]
		public void OnPlayerRewards(JsonObject obj)
		{
			// Rewards held before the result lands are overwritten by later ones, so only the
			// latest payload is processed.
			if (!isXpAbsorbed)
			{
				playerRewardsJson = obj;
				return;
			}
			ProcessPlayersRewards(obj);
		}

		void ProcessPlayersRewards(JsonObject obj)
		{
			var players = (JsonArray)obj["players"];

			foreach (var playerObj in players)
			{
				modelizer.Modelize<PlayerModel>((JsonObject)playerObj);
			}

			// The end command is queued, so it runs only after every animation ahead of it.
			queueManager.Enqueue("cmd://live-battle/end", null);
			playerRewardsJson = null;

			// Gives a 1-based rank for analytics: index 0 reports 1, and a current player missing
			// from the list reports 0.
			int currentPlayerIndex = roomModel.players.IndexOf(roomModel.currentPlayer) + 1;

			var data = new LiveBattleStatEndScreenSeen(roomModel.subject_code, roomModel.players_count, roomModel.coins, currentPlayerIndex);
			bus.Publish("cmd://analytics/log-event", data.AsDictionary());
		}

		[Subscribe ("cmd://live-battle/room-all-answered")]
		public void OnAllPlayersAnswered ()
		{
			lh.Debug("RoomManager - setting all answered to true");
			allAnswered = true;
			MoveToNextQuestionIfPossible();
		}

		public void OnLeaderboardShowEnd()
		{
			for (int i = 0; i < roomModel.players.Count; i++)
			{
				roomModel.players[i].state = State.thinking;
				roomModel.players[i].is_first = false;
			}
		}
			
		void MoveToNextQuestionIfPossible()
		{
			lh.Debug("allAnswered {0}", allAnswered);
			lh.Debug("queueManager.IsEmpty {0}", queueManager.IsEmpty);
			lh.Debug("isXpAbsorbed {0}", isXpAbsorbed);
			
			// All three must hold: every player answered, no animation is queued or running, and
			// the current player's result has been absorbed.
			if (!allAnswered || !queueManager.IsEmpty || !isXpAbsorbed)
			{
				return;
			}

			lh.Debug("MoveToNextQuestionIfPossible");

			// The flags are reset before scheduling, so repeated end messages cannot schedule
			// time-up twice.
			isXpAbsorbed = false;
			allAnswered = false;
		
			// Time-up is published from the timeline after 60 of its units. isAnimating turns off
			// only at that point.
			timeline.Add(() => 
			    {
					isAnimating = false;
					bus.Publish("cmd://live-battle/header/room/time-up");
					bus.Publish("cmd://audio-sfx/stop", "sfx://live-battle/end-screen/loop/waiting-for-players");
			    }, 60);
		}

		PlayerModel UpdatePlayerModel(PlayerUpdateModel model)
		{
			PlayerModel player = null;

			if (!roomModel.TryGetPlayer(model.id, out player))
			{
				lh.Warning("OnPlayerUpdated: Player {0} not found in list of players", model.id);
				return null;
			}

			player.state = model.answered_correct ? State.answered_correct : State.answered_wrong;
			// Coins are animated into the jackpot only while animating; otherwise they are added
			// directly.
			var command = isAnimating ? "cmd://jackpot/coins/add/animation" : "cmd://jackpot/coins/add";
			bus.Publish(command, new JackpotUpdateModel{delta_coins = model.delta_coins});

			player.is_first = model.is_first;
			player.points = model.points;
			// Points are replaced by the server total, while coins accumulate: 10 coins with a
			// delta of 5 becomes 15.
			player.coins += model.delta_coins;

			return player;
		}

		void PreparePlayerUpdatedAnimation(PlayerModel player)
		{
			if (player == null)
			{
				return;
			}

			// Deleting and re-adding places the player at the rank for their new points. A jump
			// from 3rd to 1st gives oldIndex 2 and newIndex 0, so IsMovingUp is true.
			int oldIndex = roomModel.players.IndexOf(player);
			roomModel.TryDeletePlayer(player.id);
			roomModel.TryAddPlayer(player);
			int newIndex = roomModel.players.IndexOf(player);

			if (isAnimating)
			{
				queueManager.Enqueue("cmd://live-battle/ui/player/update", new ListUpdateModel() { user = player, newPosition = newIndex, oldPosition = oldIndex });
			}
		}

		public void AbsorbForCurrentPlayer()
		{
			roomScreen.AbsorbForCurrentPlayer();
		}

		// Underbelly logic for animation queueing
		[Subscribe("cmd://live-battle/room/ui/player/update-end")]
		public void OnPlayerUpdatedSequenceEnded(LiveBattlePlayer placeholder)
		{
			ItemHandled();
		}

		public RectTransform GetCurrentPlayerRect()
		{
			return roomScreen.GetCurrentPlayerRect();
		}

		public RectTransform GetRoomScreenRect ()
		{
			return roomScreen.GetRoomScreenRect();
		}

		// Underbelly logic for animation queueing
		[Subscribe("cmd://live-battle/room/ui/player/add-end")]
		public void OnPlayerAddedSequenceEnded(LiveBattlePlayer placeholder)
		{
			ItemHandled();
		}

		// Underbelly logic for animation queueing
		[Subscribe("cmd://live-battle/room/ui/player/delete-end")]
		public void OnPlayerDeletedSequenceEnded(LiveBattlePlayer placeholder)
		{
			ItemHandled();
		}

		[Subscribe("cmd://live-battle/coinshower/end-ui")]
		public void OnPlayerRewardsSequenceEnded()
		{
			// Releases the lock held by the end command and resets the round flags before the
			// delayed end message.
			queueManager.Consume();
			isXpAbsorbed = false;
			isAnimating = false;
			allAnswered = false;

			timeline.Add(() => 
				{
					bus.Publish("cmd://live-battle/coinshower/end");
					bus.Publish("cmd://audio-sfx/stop", "sfx://live-battle/end-screen/loop/waiting-for-players");
				}, 60 );
		}

		void ItemHandled()
		{
			// Every end-of-animation message unlocks the queue and then checks again whether the
			// question can advance.
			this.queueManager.Consume();
			MoveToNextQuestionIfPossible();
		}

		[Subscribe("cmd://live-battle/room/show-question")]
		public void OnShowQuestionWSSSignalRecieved(JsonObject json)
		{
			// Messages for other rooms are ignored.
			if ((string)json["id"] == roomModel.id)
			{
				modelizer.Modelize<RoomModel>(roomModel, json);
			}
		}

		public void StopAllSfx()
		{
			bus.Publish("cmd://audio-sfx/stop", "sfx://live-battle/end-screen/loop/waiting-for-players");
			bus.Publish("cmd://audio-sfx/stop", "sfx://live-battle/end-screen/party");
			bus.Publish("cmd://audio-sfx/stop", "sfx://live-battle/end-screen/jackpot/coins/shower");
		}
	}
}
