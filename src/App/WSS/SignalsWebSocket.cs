namespace Fenremex.App.WSS
{
	public class SignalsWebSocket
	{
		/// <summary>
		/// Room-item and player entries each come in plain, update and delete forms, and every form
		/// is a separate path.
		/// </summary>
		public const string cmd_LiveBattle_RoomItem = "cmd://live-battle/room-item";
		public const string cmd_LiveBattle_Room = "cmd://live-battle/room";
		public const string cmd_LiveBattle_Room_KickedOut = "cmd://live-battle/room/kicked-out";
		public const string cmd_LiveBattle_Room_Update = "cmd://live-battle/room/update";
		public const string cmd_LiveBattle_Room_AvatarsReady = "cmd://live-battle/room/avatars-ready";
		public const string cmd_LiveBattle_Room_ShowQuestion = "cmd://live-battle/room/show-question";
		public const string cmd_LiveBattle_RoomItem_Update = "cmd://live-battle/room-item-update";
		public const string cmd_LiveBattle_RoomItem_Delete = "cmd://live-battle/room-item-delete";
		public const string cmd_LiveBattle_MissionHeader = "cmd://live-battle/mission-header";
		public const string cmd_LiveBattle_Player = "cmd://live-battle/player";
		public const string cmd_LiveBattle_Player_Update = "cmd://live-battle/player-update";
		public const string cmd_LiveBattle_Player_Delete = "cmd://live-battle/player-delete";
		/// <summary>
		/// The rewards, all-answered and next-round values are siblings under live-battle, not
		/// under room/.
		/// </summary>
		public const string cmd_LiveBattle_Room_Rewards = "cmd://live-battle/room-rewards";
		public const string cmd_LiveBattle_Room_All_Answered = "cmd://live-battle/room-all-answered";
		public const string cmd_LiveBattle_Room_NextRound = "cmd://live-battle/room-next-round";
		public const string cmd_LiveBattle_Timebar_Update = "cmd://live-battle/timebar/update";
		public const string cmd_LiveBattle_StartClient = "cmd://live-battle/room/start";
		/// <summary>
		/// These two use the web-socket segment, while the subscribe, send and unsubscribe values
		/// below use websocket without a hyphen, so each value must be copied exactly.
		/// </summary>
		public const string cmd_WebSocket_State_Changed = "cmd://web-socket/foreground";
		public const string cmd_WebSocket_Got_Welcome = "cmd://web-socket/got-welcome";
		public const string cmd_LiveBattle_Room_Coins = "cmd://live-battle/room/coins";

        public  const string cmd_Subscribe = "cmd://websocket/subscribe";
		public const string cmd_Send = "cmd://websocket/send";
		public const string cmd_Unsubscribe = "cmd://websocket/unsubscribe";
	}
}
