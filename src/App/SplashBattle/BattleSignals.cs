/*
 * Message addresses for the splash battle that are published and subscribed on the bus.
 */
namespace Fenremex.App.SplashBattle
{
    /// <summary>
    /// Several components use these addresses as literal strings, such as the end-mission click in
    /// NextModal, the expired-screen show and ok in BattleExpiredPopup, the mock replay in
    /// BattleResultScreen and the tile click in BattleItemModel. A value changed here must also be
    /// changed there.
    /// </summary>
    public class BattleSignals
    {
        public const string BATTLE_START = "cmd://splash-battle/start";
        public const string BATTLE_CHALLENGE = "cmd://splash-battle/challenge";
        public const string BATTLE_ACCEPT = "cmd://splash-battle/challenge-accepted";
        public const string BATTLE_CANCEL = "cmd://splash-battle/cancel";
        public const string MORE_INFO = "cmd://parent-home/info";
        public const string MORE_INFO_CANCEL = "cmd://splash-battle/more-info-cancel";
        public const string BATTLE_COMPLETED = "cmd://splash-battle/completed";
        public const string MORE_INFO_MODEL = "cmd://splash-battle/more-info-model";
        public const string cmd_BattleExpired_Screen_Show = "cmd://splash-battle/expired-screen/show";
        public const string cmd_BattleExpired_Screen_Ok = "cmd://splash-battle/expired-screen/ok";
        public const string BATTLE_RESULT = "cmd://splash-battle/result";
        public const string OPPONENTS_LIST_UPDATED = "model://opponents-list/updated";
        public const string PROGRESS_UPDATED = "cmd://splash-battle/progress/updated";
        public const string WINNER_UPDATED = "cmd://splash-battle/winner/updated";
        public const string cmd_Mock_MeAndGhost = "cmd://splash-battle/mock/me-and-ghost";
        public const string cmd_BattleTile_Clicked = "cmd://opponents-list/battle-tile-clicked";
        public const string cmd_EndMissionButton_Click = "cmd://splash-battle/EndMissionButton/Click";
        public const string cmd_Baloon_Animation_End = "cmd://splash-battle/animation/baloon/end";
    }
}
