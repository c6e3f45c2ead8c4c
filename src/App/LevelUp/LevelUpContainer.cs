/*
 * Turns a mission progress state into a LevelUpModel and passes it to the injected child LevelUp,
 * so the level-up display can serve as a mission screen.
 */
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.LevelUp
{
    public class LevelUpContainer : MonoBehaviourV2, IMissionScreen
    {
        [InjectComponent("levelUpXP")]
        private LevelUp levelUp;

        void IMissionScreen.ApplyModel(object model, MissionContext context)
        {
            // The cast throws InvalidCastException if the screen is given anything other than a
            // MissionProgressState.
            var missionModel = (MissionProgressState)model;
            // The previous level is always taken as one below the current one, e.g. xp_level 5
            // shows 4 first and then 5.
            var m = new LevelUpModel
            {
                level = missionModel.xp_level,
                previous_level = missionModel.xp_level - 1
            };
            ApplyModel(m);
        }

        public void ApplyModel(LevelUpModel model)
        {
            levelUp.ApplyModel(model);
        }
    }
}
