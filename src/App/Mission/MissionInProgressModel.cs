/*
 * Server data for a mission in progress, deserialized from JSON: shadow, progress, XP and coins,
 * bonuses and suggested mission.
 */
namespace Fenremex.App.Mission
{
    public class MissionInProgressModel
    {
        public ShadowModel shadow;
        public ProgressModel progress;
        public XPAndCoinsModel xp_and_coins;
        public BonusModel[] bonusses;

        public MissionItemModel suggested_mission;
        public string suggested_mission_type;


        // livebattle only
        public OpponentResultsModel opponent_results;
    }
}
