/*
 * Lobby list of live battle rooms, one item per room id, kept in step with bus signals.
 * InitializeRoomListUI rebuilds the items from the injected RoomListModel, logs a lobby-seen
 * analytics event and then announces that the list UI is ready. After that, add, update and delete
 * signals patch single items, and deleted items are parked in a pool that later additions reuse
 * before resolving new ones. The screen also opens and closes a more-info popup, and holds a HUD
 * transaction open from going to the background until the socket's next welcome.
 */
using System.Collections.Generic;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine.UI;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.Network;
using Fenremex.Core.i18n;
using Fenremex.Core;
using Fenremex.App.SplashBattle;
using UnityEngine;

namespace Fenremex.App.LiveBattle
{
    public class RoomsListScreen : MonoBehaviourV2, IWorkflowScreen
    {
        [Inject]
        private Babel _Babel;

        [InjectComponent("HeaderText")]
        private Text _headerText;

        [InjectComponent("Rooms")]
        private ListBuilder _roomsBuilder;

        [Inject]
        private RoomListModel _model;

        [Inject]
        private ScreenHUD _screenHud;
        public ScreenBuilder moreInfoPopupScreen;
        public Sprite moreInfoSprite;

        /// <summary>
        /// Maps a room id to the item showing it, with at most one item per id; the add, update and
        /// delete handlers all key on it.
        /// </summary>
        private Dictionary<string, LiveBattleRoomItem> _rooms;

        /// <summary>
        /// Holds items removed by WhenRoomDeleted, parked under temporaryItemHolder; WhenRoomAdded
        /// takes them from the front before resolving new ones.
        /// </summary>
        private List<LiveBattleRoomItem> _pooledRooms = new List<LiveBattleRoomItem>();
        public Transform temporaryItemHolder;

        /// <summary>
        /// Set when the app goes to the background and cleared by InitializeRoomListUI; a welcome
        /// that arrives while it is clear leaves the HUD alone.
        /// </summary>
        private bool appWentInBgMode;

        void IWorkflowScreen.WhenBack()
        {}

        string IWorkflowScreen.GetPreferredTransition()
        {
            return "WipeOutToBottom";
        }

        protected override void AfterAwake()
        {
            _headerText.text = _Babel.GetText("Big live battle");
            _rooms = new Dictionary<string, LiveBattleRoomItem>();
        }

        [Subscribe(SignalsLiveBattle.model_Initialize_Room_List_UI)]
        public void InitializeRoomListUI ()
        {
            appWentInBgMode = false;

            bus.Publish("cmd://analytics/log-event",
                new LiveBattleStatLobbySeen(_model.rooms.Count).AsDictionary());

            _roomsBuilder.Ensure(_model.rooms.Count);

            _rooms.Clear();

            for (int i = 0; i < _model.rooms.Count; i++) {
                RoomItemModel roomItemModel = _model.rooms[i];
                // Items are resolved by model index. When an id repeats, only its first entry is
                // shown, and the slot at the later index gets no model.
                if (_rooms.ContainsKey(roomItemModel.id)) continue;
                LiveBattleRoomItem liveBattleRoomItem = _roomsBuilder.Resolve<LiveBattleRoomItem>(i);
                _rooms.Add(roomItemModel.id, liveBattleRoomItem);
                liveBattleRoomItem.ApplyModel(roomItemModel);
            }

            // Published only after every shown item has had its model applied.
            bus.Publish(SignalsLiveBattle.cmd_Room_List_UI_Initialized);
        }

        [Subscribe(SignalsLiveBattle.cmd_More_Info)]
        public void OnShowMoreInfo()
        {
            // The popup is built before its model is published. The model's close command routes
            // back to OnShowMoreInfoCancel, which destroys the popup.
            moreInfoPopupScreen.Build();
            bus.Publish("cmd://splash-battle/more-info-model", new MoreInfoModel()
            {
                title = _Babel.GetText("Live Battle battle parent info title"),
                explanation = _Babel.GetText("Live Battle parent info"),
                closeButtonCommand = SignalsLiveBattle.cmd_More_Info_Cancel,
                image = moreInfoSprite
            });
        }

        [Subscribe(SignalsLiveBattle.cmd_More_Info_Cancel)]
        public void OnShowMoreInfoCancel()
        {
            moreInfoPopupScreen.DestroyScreen();
        }

        [Subscribe(SignalsLiveBattle.cmd_Add_Room_UI)]
        public void WhenRoomAdded (RoomItemModel room)
        {
            // Add and update each fall back to the other, so either signal works whether or not
            // the id is shown. The opposite ContainsKey checks stop them from bouncing back a
            // second time.
            if (_rooms.ContainsKey(room.id)) {
                WhenRoomUpdated(room);
                return;
            }

            LiveBattleRoomItem liveBattleRoomItem;

            if (_pooledRooms.Count > 0) {
                liveBattleRoomItem = _pooledRooms[0];
                liveBattleRoomItem.transform.SetParent(_roomsBuilder.target);
                _pooledRooms.RemoveAt(0);
            }
            else {
                liveBattleRoomItem = _roomsBuilder.Resolve<LiveBattleRoomItem>();
            }

            // New and reused items alike are moved to the top of the list.
            liveBattleRoomItem.transform.SetAsFirstSibling();
            _rooms.Add(room.id, liveBattleRoomItem);
            liveBattleRoomItem.ApplyModel(room);
        }

        [Subscribe(SignalsLiveBattle.cmd_Update_Room_List_UI)]
        public void WhenRoomUpdated (RoomItemModel room)
        {
            if (!_rooms.ContainsKey(room.id)) {
                WhenRoomAdded(room);
                return;
            }

            LiveBattleRoomItem liveBattleRoomItem = _rooms[room.id];
            liveBattleRoomItem.ApplyModel(room);
        }

        [Subscribe(SignalsLiveBattle.cmd_Delete_Room_UI)]
        public void WhenRoomDeleted (string id)
        {
            // Unknown ids are ignored, so a repeated delete does nothing.
            if (!_rooms.ContainsKey(id)) return;

            LiveBattleRoomItem liveBattleRoomItem = _rooms[id];

            _rooms.Remove(id);
            liveBattleRoomItem.transform.SetParent(temporaryItemHolder);
            _pooledRooms.Add(liveBattleRoomItem);
        }

        [Subscribe("cmd://the-app/in-background")]
        public void OnAppWentInBackground()
        {
            // Marks a reconnect as pending and opens a HUD transaction, which OnGotWelcomeAgain
            // closes with the same id.
            appWentInBgMode = true;
            _screenHud.isInBackgroundMode = false;
            _screenHud.BeginTransaction("transaction://rooms-list/client_reconnect");
        }

        [Subscribe("cmd://web-socket/got-welcome")]
        public void OnGotWelcomeAgain()
        {
            if (!appWentInBgMode)
                return;

            _screenHud.EndTransaction("transaction://rooms-list/client_reconnect");
            _screenHud.isInBackgroundMode = true;
        }
    }
}
