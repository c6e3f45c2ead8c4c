namespace Fenremex.App.LiveBattle
{
    public class SignalsLiveBattle
    {
        /// <summary>
        /// Handled by RoomsListScreen.InitializeRoomListUI, which replies with the next signal once
        /// all room items have their models.
        /// </summary>
        public const string model_Initialize_Room_List_UI = "model://live-battle/room-list-initialized";
        public const string cmd_Room_List_UI_Initialized = "cmd://live-battle/room-list-ui-initialized";

        /// <summary>
        /// Add and update carry a RoomItemModel and delete carries a room id string, as
        /// RoomsListScreen's handlers expect; each patches the shown list.
        /// </summary>
        public const string cmd_Add_Room_UI = "cmd://live-battle/room-add-ui";
        public const string cmd_Update_Room_List_UI = "cmd://live-battle/room-update-ui";
        public const string cmd_Delete_Room_UI = "cmd://live-battle/room-delete-ui";
        public const string cmd_LiveBattle_Start = "cmd://live-battle/start";
        public const string model_LiveBattle_Start = "model://live-battle/start";
        /// <summary>
        /// Opens the rooms-list info popup; the cancel signal is the popup's close command and
        /// destroys it.
        /// </summary>
        public const string cmd_More_Info = "cmd://live-battle/room-list/more-info";
        public const string cmd_More_Info_Cancel = "cmd://live-battle/room-list/more-info-cancel";

        /// <summary>
        /// The preload outcomes share the live-battle/start path, one value for completion and one
        /// for error.
        /// </summary>
        public const string cmd_LiveBattle_Start_Preload_Completed = "cmd://live-battle/start/preload/completed";
        public const string cmd_LiveBattle_Start_Preload_Error = "cmd://live-battle/start/preload/error";
        public const string cmd_LiveBattle_On_Mission_Recieved = "cmd://live-battle/on-mission-recieved";
        public const string cmd_LiveBattle_End = "cmd://live-battle/end";

        public const string cmd_LiveBattle_Points_Updated = "cmd://live-battle/points-updated";
		public const string cmd_LiveBattle_Coinshower_End_UI = "cmd://live-battle/coinshower/end-ui";
        public const string cmd_LiveBattle_Coinshower_End = "cmd://live-battle/coinshower/end";


        public const string model_Current_Player_Id = "model://live-battle/current-player-id";

        /// <summary>
        /// Room and player UI commands. Player add, update and delete each have a matching
        /// sequence-ended signal further down under room/ui/player.
        /// </summary>
        public const string cmd_Initialize_Room_UI = "cmd://live-battle/ui/room/enter";
        public const string cmd_Player_Updated_UI = "cmd://live-battle/ui/player/update";
        public const string cmd_Player_Update_Avatar = "cmd://live-battle/ui/player/update-avatar";
        public const string cmd_Player_Added_UI = "cmd://live-battle/ui/player/add";
        public const string cmd_Player_Deleted_UI = "cmd://live-battle/ui/player/delete";
        public const string cmd_LiveBattle_Mission_End = "cmd://live-battle/mission/end";
        public const string cmd_Refresh_UI = "cmd://live-battle/ui/room/refresh";
        public const string cmd_LiveBattle_Current_Player_Update = "cmd://live-battle/current-player-update";
        public const string cmd_Player_Other_Answered = "cmd://live-battle/room/ui/player/other/answered";

        /// <summary>
        /// The path in this value begins live-battl, without the final e, so it does not fall under
        /// the live-battle prefix the other values use; match it only through this constant.
        /// </summary>
        public const string cmd_Room_UI_Header_Update = "cmd://live-battl/room/ui/header/update";
        public const string cmd_Update_Room_UI = "cmd://live-battle/ui/room/update";
        /// <summary>
        /// Answer timer signals use the live-battle/header/answer path, while the room-list timer
        /// uses header/room.
        /// </summary>
        public const string cmd_Answer_Time_Up = "cmd://live-battle/header/answer/time/up";
        public const string cmd_Answer_Time_3SecRemaining = "cmd://live-battle/header/answer/time/3-sec-remaining";
        public const string cmd_Room_List_Time_Up = "cmd://live-battle/header/room/time-up";

        /// <summary>
        /// Placeholder and sequence-ended signals share the room/ui/player path, and add, update
        /// and delete each end with their own value.
        /// </summary>
        public const string cmd_Placeholder_Went_In_Place = "cmd://live-battle/room/ui/player/went-in-place";
        public const string cmd_Placeholder_Went_Out_Of_Place = "cmd://live-battle/room/ui/player/went-out-of-place";
        public const string cmd_Player_Deleted_Sequence_Ended = "cmd://live-battle/room/ui/player/delete-end";
        public const string cmd_Player_Added_Sequence_Ended = "cmd://live-battle/room/ui/player/add-end";
        public const string cmd_Player_Updated_Sequence_Ended = "cmd://live-battle/room/ui/player/update-end";

        public const string cmd_LiveBattle_Player_UpdateResultCoins = "cmd://live-battle/player/update-result-coins";
        public const string cmd_Countdown_Start = "cmd://live-battle/countdown/start";
        public const string cmd_Countdown_Zero = "cmd://live-battle/countdown/zero";

        /// <summary>
        /// The name says ready but the value ends in room/join, and handlers are keyed by that
        /// value; the aborted signal extends the same path.
        /// </summary>
        public const string cmd_LiveBattle_Room_Ready = "cmd://live-battle/room/join";
        public const string cmd_LiveBattle_Room_Join_Aborted = "cmd://live-battle/room/join/aborted";

        /// <summary>
        /// Opening uses the leave-modal path, while resume, leave and leave-completed use
        /// leave-room.
        /// </summary>
        public const string cmd_LiveBattle_LeaveModal_Open = "cmd://live-battle/leave-modal/open";
        public const string cmd_LiveBattle_LeaveModal_Resume = "cmd://live-battle/leave-room/resume";
        public const string cmd_LiveBattle_LeaveModal_Leave = "cmd://live-battle/leave-room/leave";
        public const string cmd_LiveBattle_LeaveModal_Leave_Completed = "cmd://live-battle/leave-room/leave/completed";


        public const string cmd_LiveBattle_StateManager_GoToStartState = "cmd://live-battle/state-manager/go-to/start-state";

        public const string cmd_LiveBattle_Question_ApplyQuestionNumberToHeader = "cmd://live-battle/question/apply-number-to-header";

        /// <summary>
        /// Distinct from cmd_Player_Deleted_Sequence_Ended: this value ends in delete-animation-end
        /// and that one in delete-end, so they reach different handlers.
        /// </summary>
        public const string cmd_Player_Deleted_UI_Ended = "cmd://live-battle/room/ui/player/delete-animation-end";

        /// <summary>
        /// The kickout popup has an open command, a model address and an exit-click command, all
        /// under room/kickout.
        /// </summary>
        public const string cmd_LiveBattle_Kickout_Popup_Open = "cmd://live-battle/room/kickout/popup/open";

        public const string model_LiveBattle_Kickout_Popup = "model://live-battle/room/kickout/popup";
        public const string cmd_LiveBattle_Kickout_Exit_Click = "cmd://live-battle/room/kickout/exit/clicked";
    }

    /// <summary>
    /// Sound cue addresses; the three answer cues use the shared question-answered path rather than
    /// a live-battle one.
    /// </summary>
    public class SignalsLiveBattleAudio
    {
        public const string sfx_Room_Join = "sfx://live-battle/room/join";

        public const string sfx_Question_Time_3SecRemaining = "sfx://live-battle/question/time/3-sec-remaining";
        public const string sfx_Question_Time_Up = "sfx://live-battle/question/time/up";
        public const string sfx_Question_Answer_Correct = "sfx://question-answered/question-correct";
        /// <summary>
        /// Has the same value as sfx_Question_Answer_Correct, so a fastest answer plays whatever is
        /// bound to the correct-answer cue.
        /// </summary>
        public const string sfx_Question_Answer_Fastest = "sfx://question-answered/question-correct";
        public const string sfx_Question_Answer_Incorrect = "sfx://question-answered/question-incorrect";

        public const string sfx_Leaderboard_Tile_Player_Up = "sfx://live-battle/leaderboard/tile/player/up";
        public const string sfx_Leaderboard_Tile_Player_Answer_Fastest = "sfx://live-battle/leaderboard/tile/player/answer/fastest";
        public const string sfx_Leaderboard_Tile_OtherPlayer_Answer_Correct = "sfx://live-battle/leaderboard/tile/other-player/answer/correct";
        public const string sfx_Leaderboard_Tile_OtherPlayer_Answer_Incorrect = "sfx://live-battle/leaderboard/tile/other-player/answer/incorrect";
        public const string sfx_Leaderboard_Jackpot_Player_Answer_Correct_Coins_PlusTwo = "sfx://live-battle/leaderboard/jackpot/player/answer/correct/coins/plus-two";

        public const string sfx_Leaderboard_Jackpot_Size_Grow = "sfx://live-battle/leaderboard/jackpot/size/grow";
        public const string sfx_Leaderboard_Jackpot_Size_Shrink = "sfx://live-battle/leaderboard/jackpot/size/shrink";

        public const string sfx_EndScreen_Loop_Waiting_For_Players = "sfx://live-battle/end-screen/loop/waiting-for-players";
        public const string sfx_EndScreen_Jackpot_Coins_Shower = "sfx://live-battle/end-screen/jackpot/coins/shower";
        public const string sfx_EndScreen_Tile_Players_Coins = "sfx://live-battle/end-screen/tile/players/coins";
        public const string sfx_EndScreen_Party = "sfx://live-battle/end-screen/party";

        public const string sfx_Countdown_Start = "sfx://live-battle/countdown/start";
        public const string sfx_Countdown_Zero = "sfx://live-battle/countdown/zero";

        public const string sfx_Quiz_Start_Joohoo = "sfx://live-battle/quiz/start/joohoo";
    }
}
