/*
 * Defines the catapult game states and the string keys used as model and command signal names.
 * Senders and listeners meet only by sharing the same constant, so each key must stay distinct
 * within the app.
 */
namespace Fenremex.App.Catapult {
    /// <summary>
    /// Values are numbered from zero in declared order, so Setup is 0 and Done is 3.
    /// </summary>
    public enum CatapultGameState {
        Setup,
        Ready,
        Pending,
        Done
    };

    public static class SignalsCatapult {
        // Models
        public const string model_Catapult_Hit = "model://catapult/target-hit";

        // Commands
        public const string cmd_Activate_Scene_Parent = "cmd://catapult/onActivateSceneParent";
        public const string cmd_Deactivate_Scene_Parent = "cmd://catapult/onDeActivateSceneParent";
        public const string cmd_Reposition_Catapult_Top_Text = "cmd://catapult/reposition-catapult/top-text";
        public const string cmd_Reposition_Catapult_Sub_Elements = "cmd://catapult/reposition-catapult/sub-elements";
        public const string cmd_Set_Game_State = "cmd://catapult/game-state/set";
        public const string cmd_Set_Player_Movement_Enabled = "cmd://catapult/player/movement/set";
        public const string cmd_Set_Status_Onboarding = "cmd://catapult/onboarding/check";
    }
}
