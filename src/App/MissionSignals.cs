namespace Fenremex.App
{
	public class MissionSignals
	{
		#region contentude tree signals
		/// <summary>
		/// The root, subject, category and mission-trainer paths nest, each extending the one
		/// before it.
		/// </summary>
		public const string model_ContentTree_Root = "model://content-tree/root";
		public const string model_ContentTree_Featured = "model://content-tree/featured";
		public const string model_ContentTree_Featured_UI_Ready = "model://content-tree/featured/ui-ready";
		public const string model_ContentTree_Subject = "model://content-tree/root/subject";
		public const string model_ContentTree_Subject_Category = "model://content-tree/root/subject/category";
		public const string model_ContentTree_Subject_Category_MissionTrainer = "model://content-tree/root/subject/category/mission-trainer";

		/// <summary>
		/// This value and model_Mission_Changed share the current/mission path, the latter adding a
		/// changed segment.
		/// </summary>
		public const string model_Mission = "model://current/mission";
		public const string model_SplashBattle_Featured = "model://splash-battle/featured";
		public const string model_BigLiveBattle_Featured = "model://big-live-battle/featured";
		public const string model_GoodieShop_Featured = "model://goodie-shop/featured";
		public const string model_Mission_Changed = "model://current/mission/changed";

		public const string cmd_MissionItem_Tapped = "cmd://mission-item/tapped";
		public const string cmd_MissionItem_LockedSuggested_Tapped = "cmd://mission-item/locked-suggested/tapped";
		public const string cmd_MissionItem_State_Changed = "cmd://mission-item/state/changed";
		public const string cmd_TreeNode_Tapped = "cmd://tree-node/tapped";
		public const string cmd_Mission_Aborted = "cmd://mission/aborted";

		#endregion

		#region FSM generator created signals
		public const string PLAYLIST_READY = "cmd://mission-playlist/ready";
		public const string cmd_LiveBattle_Push_Screen_If_Necessary = "cmd://live-battle/screen/push";
		
		#endregion


		public const string PRERENDER_QUESTION = "cmd//mission-playlist/prerender";
		public const string PRERENDER_READY = "cmd://mission-playlist/prerender-ready";
		public const string SHOW_QUESTION = "cmd://mission-playlist/question/show";

		/// <summary>
		/// These paths end in a verb phrase such as answer-and-show-dyk or baloon-throw, and the
		/// spelling in each value is part of the identifier.
		/// </summary>
		public const string cmd_MissionPlaylist_Question_AnswerAndShowDyk = "cmd://mission-playlist/question/answer-and-show-dyk";
		public const string cmd_MissionPlaylist_SplashBattle_BaloonThrow = "cmd://mission-playlist/splash-battle/baloon-throw";
		public const string cmd_MissionPlaylist_Question_ShowDyk = "cmd://mission-playlist/question/show-dyk";

        public const string cmd_Mission_LevelUp_Updated = "cmd://mission/level-up/updated";
        public const string SHOW_END_SCREEN = "cmd://mission-playlist/endscreen/show";
		public const string SHOW_END_BATTLE_SCREEN = "cmd://mission-playlist/endbattlescreen/show";
		public const string SHOW_HALFTIME_SCREEN = "cmd://mission-playlist/halftimescreen/show";
		public const string SHOW_DID_YOU_KNOW_SCREEN = "cmd://mission-playlist/didyouknow/show";

        public const string SHOW_LEVEL_UP_SCREEN = "cmd://mission-playlist/levelup/show";



		public const string cmd_DidYouKnow_Next = "cmd://did-you-know/next";
		public const string cmd_DidYouKnow_Enable_Next_Button = "cmd://did-you-know/enable-next-button";

		public const string cmd_LaneChooser_Show = "cmd://lane-chooser/show";
		public const string cmd_LaneChooser_Next = "cmd://lane-chooser/next";
		public const string cmd_LaneChooser_Shadow = "cmd://lane-chooser/shadow";

		public const string MISSION_PROGRESS_UPDATED = "cmd://mission/progress/updated";

		public const string cmd_FreezeGun_freeze = "cmd://freeze-gun/freeze";
		public const string cmd_FreezeGun_unfreeze = "cmd://freeze-gun/unfreeze";
		public const string cmd_FreezeGun_setColor = "cmd://freeze-gun/set-color";
		/// <summary>
		/// The value carries no 3wayq segment, unlike the constant name.
		/// </summary>
		public const string MISSIONHEADER_PAUSE_CLICK_3WAYQ = "cmd://mission-header/pause";

		public const string cmd_Navigation_Close = "cmd://navigation/close";

		/// <summary>
		/// The three-way-question entries use 3wayq as the path segment.
		/// </summary>
		public const string cmd_ThreeWayQ_Skip_Active = "cmd://3wayq/skip/active";
		public const string cmd_ThreeWayQ_Skip_Click = "cmd://3wayq/skip/click";
		public const string cmd_MorphDidYouKnow_Set_Type = "cmd://morph-dyk/type/set";
		/// <summary>
		/// These are two separate identifiers, one for the button click and one for starting the
		/// big live battle rooms list.
		/// </summary>
		public const string cmd_Start_BigLiveBattle_RoomsList_ButtonClicked = "cmd://mission/start-biglivebattle-button-clicked";
		public const string cmd_Start_BigLiveBattle_RoomsList = "cmd://mission/start-biglivebattle";
		public const string cmd_Start_SplashBattle = "cmd://mission/start-splashbattle";
		/// <summary>
		/// The goodie shop value describes a tile click rather than a start.
		/// </summary>
		public const string cmd_Start_GoodieShop = "cmd://goodie-shop/start-goodieshop-tile-clicked";
		public const string cmd_Start_AvatarChange = "cmd://avatar/avatarchange/start";
		public const string cmd_Leave_AvatarChange = "cmd://avatar/avatarchange/leave";
	}
}
