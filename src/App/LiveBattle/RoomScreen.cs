/*
 * Runs a live battle room's leaderboard. It maps the room model's ordered players onto reusable
 * tile objects placed in fixed slot transforms. Add, delete and update bus commands become tile
 * animations, and a tile's place is its index in placeholders. Each slot gets a random tilt that
 * any tile moving into it adopts. Deleted tiles are parked under temporaryItemHolder and reused by
 * later adds. Completion messages from the tiles drive renumbering and publish the matching end
 * commands, and at game end timed steps swap each tile's score panel for its coin panel.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.App.UI;
using Fenremex.Core.ZeroQ;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.Linq;
using Fenremex.Core;
using Fenremex.Core.i18n;
using Fenremex.App.Mission;

namespace Fenremex.App.LiveBattle
{
    public class RoomScreen : MonoBehaviourV2
    {
		[InjectComponent("PlayersList")]
		private ListBuilder playersList;

		[Inject]
		ITimelineManager timeline;

        [Inject]
        ProgressManager progressManager;
		
        [InjectComponent("jackpot")]
        private Jackpot jackpot;

		public LiveBattle_MissionHeader missionHeader;
        [Inject]
		RoomManager manager;
		[Inject]
        RoomModel roomModel;
		[Inject("mainCamera")]
		Camera mainCamera;
		[Inject]
		Babel babel;
        [Inject]
		MissionPlaylist playlist;
        [Inject("mainCanvas")]
		Canvas mainCanvas;

        public ScrollRect scrollRect;
        public RectTransform contentPanel;
        public SmoothScrollerManager smoothScroller;
        public ListBuilder slotsList;

        public Transform temporaryItemHolder;
        /// <summary>
        /// Number of slots built on entry; no more players than this can be placed.
        /// </summary>
        public int maxPlayerNumber;

        /// <summary>
        /// Slot transforms shared with every tile; index equals place.
        /// </summary>
        private List<RectTransform> slots = new List<RectTransform>();
		/// <summary>
		/// Tilt for each slot, paired with slots by index.
		/// </summary>
		private List<int> slotRotations = new List<int>();
		/// <summary>
		/// Live tiles in leaderboard order; list index is the place.
		/// </summary>
		private List<LiveBattlePlayer> placeholders = new List<LiveBattlePlayer>();
		/// <summary>
		/// Tiles whose hide animation has finished, waiting to be reused by
		/// OnPlayerAddedSignalRecieved.
		/// </summary>
		private List<LiveBattlePlayer> pooledPlaceholders = new List<LiveBattlePlayer>();
		private bool isGameStillOn = true;
		
        protected override void AfterAwake()
        {
            smoothScroller.InitVars(scrollRect, contentPanel, mainCanvas);
            // The manager keeps this screen; OnDestroy clears it only if it still points here, so
            // a newer screen's registration survives.
            manager.roomScreen = this;
        }

		private void OnDestroy()
		{
			if(manager.roomScreen == this)
			{
				manager.roomScreen = null;
			}
		}

		[ZeroQ.Subscribe("cmd://live-battle/ui/room/enter")]
		public void InitializeRoomUI()
		{
            // The header is blanked first, because SetHeaderTitle leaves it untouched when there
            // is no progress text.
            missionHeader.ApplyModel(new LiveBattle_MissionHeaderModel
            {
                header = string.Empty
            });

            SetHeaderTitle();


			isGameStillOn = true;

			jackpot.ApplyModel(new JackpotUpdateModel
			{
				coins = roomModel.coins,
				delta_coins = 0
			}); 

			slots.Clear();
			slotRotations.Clear();
			// The slots are rebuilt on each entry. A player index at or beyond maxPlayerNumber has
			// no slot, and ApplyModel would fail indexing it.
			for(int i = 0; i < maxPlayerNumber; i++)
			{
				slots.Add(this.slotsList.Resolve<RectTransform>(i));
				// Random.Range with int bounds excludes the maximum, so this gives -1, 0 or 1
				// times 3: exactly the tilts SetRotation has clips for.
				slotRotations.Add(UnityEngine.Random.Range(-1, 2) * 3);
			}

			placeholders.Clear();
			playersList.Ensure(roomModel.players.Count);

			for (int i = 0; i < roomModel.players.Count; i++)
			{
				var playerModel = roomModel.players[i];
    
				var placeholder = playersList.Resolve<LiveBattlePlayer>(i);
				placeholders.Add(placeholder);
				placeholder.ApplyModel(playerModel, i, false, slots, isGameStillOn); //Apply model sets the parent
				placeholder.item.SetRotation(slotRotations[i]);


                // On entry each tile shows its score panel and hides its coin panel;
                // OnLiveBattleEnd reverses this.
                placeholder.item.coinDetailContainer.GetComponent<Animator>().SetTrigger("SlideOut");
                placeholder.item.xpDetailContainer.GetComponent<Animator>().SetTrigger("SlideIn");
            }
		}

        [ZeroQ.Subscribe("cmd://live-battle/ui/room/update")]
        public void UpdateRoomUI()
        {
            isGameStillOn = true;
            jackpot.ApplyModel(new JackpotUpdateModel
			{
				coins = roomModel.coins,
				delta_coins = 0
			});

            RefreshRoomUI();

        }
		//Called when all animations are done updating (End of round)
		[ZeroQ.Subscribe("cmd://live-battle/ui/room/refresh")]
		public void RefreshRoomUI()
		{
			SetHeaderTitle();
			jackpot.RefreshUI();

			// Rebuilt from the room model's order, so index i again means place i.
			placeholders.Clear();
			playersList.Ensure(roomModel.players.Count);

			for (int i = 0; i < roomModel.players.Count; i++)
            {
				var playerModel = roomModel.players[i];
    
				var placeholder = playersList.Resolve<LiveBattlePlayer>(i);
				placeholders.Add(placeholder);
				placeholder.ApplyModel(playerModel, i, false, slots, isGameStillOn); //Apply model sets the parent
				placeholder.item.SetRotation(slotRotations[i]);

				// Points the smooth scroller at the local player's tile.
				if(placeholder.item.isCurrentPlayer)
					smoothScroller.SetNewTargetRectTransform(placeholder.item.GetComponent<RectTransform>());
            }
		}

		[ZeroQ.Subscribe("cmd://live-battle/ui/player/delete")]
		public void OnPlayerDeletedSignalRecieved(ListUpdateModel model)
		{
			var playerToDelete = placeholders.ElementAt<LiveBattlePlayer>(model.oldPosition);

			// Tiles below the deleted one take the tilt of the slot above, since they move up one
			// place. Deleting at 2 gives tile 3 the tilt of slot 2.
			for (int j = model.oldPosition + 1; j < placeholders.Count; j++)
			{
				placeholders[j].item.SetRotation(slotRotations[j - 1]);
			}
 
			// The tile stays in placeholders until its hide animation ends and
			// OnPlayerDeletedSequenceEnded removes it.
			playerToDelete.Delete();
		}
		
		//Called when the item is pooled so it will be reaarenged correctly
		[ZeroQ.Subscribe("cmd://live-battle/room/ui/player/delete-animation-end")]
		public void OnPlayerDeletedSequenceEnded(LiveBattlePlayer placeholder)
		{
			placeholders.Remove(placeholder);
			// Reparenting out of the slot keeps the parked tile out of the list layout.
			placeholder.transform.SetParent(temporaryItemHolder);
			pooledPlaceholders.Add(placeholder);

			// After removal every remaining tile is reparented and renumbered by its new index.
			UpdatePlaceholdersNumbers();
			bus.Publish("cmd://live-battle/room/ui/player/delete-end");
		}

		//Add and update set model and parent
		[ZeroQ.Subscribe("cmd://live-battle/ui/player/add")]
		public void OnPlayerAddedSignalRecieved(ListUpdateModel model)
		{
			LiveBattlePlayer placeholder;
			
			// A parked tile is reused first; a new one is resolved from the list only when the
			// pool is empty.
			if (pooledPlaceholders.Count > 0)
			{
				placeholder = pooledPlaceholders[0];
				pooledPlaceholders.Remove(placeholder);
			}
			else
			{
				placeholder = playersList.Resolve<LiveBattlePlayer>();
			}
			
			// Inserting shifts later tiles one index down, so the loop gives each of them the tilt
			// of its new slot.
			placeholders.Insert(model.newPosition, placeholder);

			for (int j = model.newPosition; j < placeholders.Count; j++)
			{
				placeholders[j].item.SetRotation(slotRotations[j]);
			}
 
			// Passing hidden as true makes the tile start invisible until Show plays "show".
			placeholder.ApplyModel(model.user, model.newPosition, true, slots, isGameStillOn); //Apply model sets the parent
			placeholder.SetPlace(model.newPosition);

			UpdatePlaceholdersNumbers();

			placeholder.Show();
		}
		
		//Update just sets up everything to call GoOutOfPlace so it all starts from the animate tag 
		[ZeroQ.Subscribe("cmd://live-battle/ui/player/update")]
		public void OnPlayerUpdatedSignalRecieved(ListUpdateModel model)
		{
			var playerToMove = placeholders[model.oldPosition];

			if (model.newPosition == model.oldPosition)
			{
				// When the place does not change, only the attention animation and the number
				// count-up run.
				playerToMove.CallAttention(model.user, isGameStillOn);
			}
			else
			{
				playerToMove.UpdateModel(model.user, isGameStillOn);

				// Tiles above the target place keep their slots.
				for (int i = 0; i < model.newPosition; i++)
				{
					placeholders[i].SetPlace(i);
				}

				//After this player and the ones in case of shift up, after the first one
				for (int i = model.newPosition; i < placeholders.Count; i++)
				{
					// From the target place on, each tile is parented one slot lower but keeps its
					// current number. Tile 2 goes under slot 3 and still shows "3", freeing the
					// target slot for the moving tile.
					placeholders[i].SetPlace(i + 1, -1);
				}

				placeholders.Remove(playerToMove);
				// Removing and reinserting reorders the list so the moving tile's index becomes
				// newPosition.
				placeholders.Insert(model.newPosition, playerToMove);

                playerToMove.item.SetRotation(slotRotations[model.newPosition]);

				// Every tile takes the tilt of its slot after the reorder.
				for (int j = 0; j < placeholders.Count; j++)
				{
					placeholders[j].item.SetRotation(slotRotations[j]);
				}

				// Starts the travel chain; update-end is published only once the tile reports
				// went-in-place.
				playerToMove.Move(model.newPosition);
			}

			// The rising sound plays only for the local player's tile moving up.
			if (playerToMove.item.isCurrentPlayer && model.IsMovingUp)
			{
				bus.Publish("cmd://audio-sfx/play", "sfx://live-battle/leaderboard/tile/player/up");
			}
		}


		[ZeroQ.Subscribe("cmd://live-battle/ui/player/update-avatar")]
		public void UpdatePlayerAvatar(ListUpdateModel model)
		{
			// The avatar change has no animation, so update-end is published right away.
			var playerToMove = placeholders[model.newPosition];
			playerToMove.item.avatar.sprite = model.user.avatar_url_sprite;

			bus.Publish("cmd://live-battle/room/ui/player/update-end");
		}

		//Called by item when animation with placement is done
		[ZeroQ.Subscribe("cmd://live-battle/room/ui/player/went-out-of-place")]
		public void OnPlaceholderWentOutOfPlace(LiveBattlePlayer placeholder)
		{
			//Setting the right numbers
			for (int i = 0; i < placeholders.Count; i++)
			{
				// Only the number text changes here; tiles are reparented to their index slots
				// after the mover reports went-in-place.
				placeholders[i].item.SetPlace(i);
			}

		}

		//Called by item when animation is done
		[ZeroQ.Subscribe("cmd://live-battle/room/ui/player/went-in-place")]
		public void OnPlayerUpdatedSequenceEnded(LiveBattlePlayer placeholder)
		{
			UpdatePlaceholdersNumbers();
			bus.Publish("cmd://live-battle/room/ui/player/update-end");
		}

		[ZeroQ.Subscribe("cmd://live-battl/room/ui/header/update")]
		public void SetHeaderTitle()
		{
            // The header is replaced only when the progress manager returns text.
            string progressText = progressManager.ProgressTextLeaderboard(roomModel);
            if(!string.IsNullOrEmpty(progressText))
                missionHeader.ApplyModel(new LiveBattle_MissionHeaderModel
                {
                    header = progressText
                });
		}

		/// <summary>
		/// SetPlace both reparents and renumbers, so this restores the rule that list index equals
		/// slot and place.
		/// </summary>
		private void UpdatePlaceholdersNumbers()
		{
			for(int i = 0; i < placeholders.Count; i++)
			{
				placeholders[i].SetPlace(i);
			}
		}

        [ZeroQ.Subscribe("cmd://live-battle/end")]
		public void OnLiveBattleEnd()
		{
			// Starts the coin shower and end sounds before queuing the per-tile steps.
			bus.Publish("cmd://jackpot/coin-shower");

            bus.Publish("cmd://audio-sfx/play", "sfx://live-battle/end-screen/party");
            bus.Publish("cmd://audio-sfx/play", "sfx://live-battle/end-screen/jackpot/coins/shower"); 

			// Walks the tiles and the room model's players together by index, so both lists are
			// expected to be in the same order and length.
			int i = 0;
			foreach(var player in placeholders)
            {
                PlayerModel model = roomModel.players[i];
                
                placeholders[i].UpdateModel(model, true);

                // Each tile queues two timeline steps, score panel out and then coin panel in, in
                // the order they are appended; a final step stops the shower.
                timeline.Append(() =>
                {
                    player.item.xpDetailContainer.GetComponent<Animator>().SetTrigger("SlideOut");
                }, 2);

                timeline.Append(() =>
                {
					bus.Publish("cmd://audio-sfx/play", "sfx://live-battle/end-screen/tile/players/coins");
					player.item.coinDetailContainer.GetComponent<Animator>().SetTrigger("SlideIn");
                }, 2);
                
                i++;
            }

			timeline.Append(() =>
			{
				bus.Publish("cmd://live-battle/coinshower/end-ui");
				bus.Publish("cmd://jackpot/coin-shower/off");
				
			}, 90);
		}

        public RectTransform GetRoomScreenRect()
        {
			RectTransform rect = this.GetComponent<RectTransform>();
			return rect;
        }

        public RectTransform GetCurrentPlayerRect()
        {
			// Returned only when no tile belongs to the local player.
			RectTransform currentPlayerRect = new RectTransform();
			foreach(LiveBattlePlayer player in placeholders)
			{
				if(player.item.isCurrentPlayer)
				{
					return player.item.GetComponent<RectTransform>();
				}
			}
			return currentPlayerRect;
        }

        public void AbsorbForCurrentPlayer()
        {
            foreach(LiveBattlePlayer player in placeholders)
            {
                if(player.item.isCurrentPlayer == true)
                {
                    // Triggers "absorb" on each tile that belongs to the local player.
                    player.animator.SetTrigger("absorb");
                }
            } 
        }

		[ZeroQ.Subscribe("cmd://jackpot/coins/add/animation")]
		public void ApplyDeltaModel(JackpotUpdateModel jackpotModel)
		{
		}

        [ZeroQ.Subscribe("cmd://jackpot/coins/burst")]
        public void OnCoinsBurst(JackpotUpdateModel jackpotModel)
        { 
			// Only plays a sound; the jackpot payload is not read.
			bus.Publish("cmd://audio-sfx/play", "sfx://live-battle/leaderboard/jackpot/player/answer/correct/coins/plus-two");
        }
		
		[ZeroQ.Subscribe("cmd://live-battle/room/ui/player/other/answered")]
		public void OnPlayerOtherAnswered(string state)
		{
			var sfxKey = string.Empty;

			// Only correct and wrong answers map to a sound; any other state leaves the key empty
			// and nothing is published.
			switch(state)
			{
				case "answered_correct":
					sfxKey = "sfx://live-battle/leaderboard/tile/other-player/answer/correct";
					break;
				case "answered_wrong":
					sfxKey = "sfx://live-battle/leaderboard/tile/other-player/answer/incorrect";
					break;	
				default:
					break;
			}
			if(sfxKey != string.Empty)
			{
				bus.Publish("cmd://audio-sfx/play", sfxKey);
			}
		}
    }
}
