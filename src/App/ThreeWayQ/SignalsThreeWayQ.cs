/*
 * Holds the command signal keys of the three-way question game, covering sound effects, game and
 * level end, coins, onboarding, pause, scene loading and activation, audio setup, stats
 * collection, feedback and endpoint registration. Every key starts with the game's own prefix, so
 * keys with the same names in other games, such as the scene parent commands, stay distinct.
 */
namespace Fenremex.App.ThreeWayQ
{
    public static class SignalsThreeWayQ
    {
        public const string cmd_Sfx_Play = "cmd://3wayq/sfx-play";
        public const string cmd_Game_Finished = "cmd://3wayq/finished";
        public const string cmd_Coin_Collected = "cmd://3wayq/coin/collected";
        public const string cmd_Setter_Boarding_State = "cmd://3wayq/setterIsOnBoarding";
        public const string cmd_Setter_Boarding_Animator = "cmd://3wayq/setterOnboardingAnimator";
        public const string cmd_Pause_Screen_Continue_Clicked = "cmd://3wayq/btnClickContinue";
        public const string cmd_Level_End_Detected = "cmd://3wayq/levelEndDetected";
        public const string cmd_Collect_Audio_Sources = "cmd://3wayq/collectAudioSources";
        public const string cmd_On_Scene_Loaded = "cmd://3wayq/onGameSceneLoaded";
        public const string cmd_Activate_Scene_Parent = "cmd://3wayq/onActivateSceneParent";
        public const string cmd_Deactivate_Scene_Parent = "cmd://3wayq/onDeActivateSceneParent";
        /// <summary>
        /// Loading into memory and loading with activation are separate signals, so a listener that
        /// needs the scene active must use the second key.
        /// </summary>
        public const string cmd_Scene_Loaded = "cmd://3wayq/OnSceneLoadedInMemory";
		public const string cmd_Scene_Loaded_And_Activated = "cmd://3wayq/OnSceneLoadedAndActivated";
        public const string cmd_SfxManager_Setter = "cmd://3wayq/SfxManager/Setter";
        public const string cmd_SfxManager_3DAudioSource_Add = "cmd://3wayq/SfxManager/3dAudio/Add";
        public const string cmd_Collect_Data = "cmd://3wayq/Stats/collect";

        /// <summary>
        /// These three keys belong to the feedback and end-of-level screens: two button clicks,
        /// then the key that shows the feedback screen.
        /// </summary>
        public const string cmd_Feedback_Click = "cmd://3wayq/Feedback/Click";
        public const string cmd_EndOfLevel_Continue_Click = "cmd://3wayq/EndOfLevel/Continue/Click";
        public const string cmd_Show_Feedback_Screen = "cmd://3wayq/Feedback/Show";

        public const string cmd_EndPoint_Register = "cmd://3wayq/Endpoint/register";
    }
}
