/*
 * Gives callers one place to start and stop each minigame, passing every call on to the bridge
 * component assigned to the matching field. Catapult calls pass the question tuple through
 * unchanged. The lane chooser is played and disabled through the three-way question bridge.
 */
using Fenremex.App.Arcade;
using Fenremex.App.Mission;
using Fenremex.App.QuestionType_Choice;
using Fenremex.App.SceneLoaders;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;

namespace Fenremex.App.Bridges
{
    public class GamesManager : MonoBehaviourV2, IGamesBridge
    {
        public CatapultBridge catapultBridge;
        public ThreeWayQBridge threeWayQBridge;


        #region Catapult
        public void PlayCatapult(CatapultQuestionTuple tuple)
        {
            this.catapultBridge.PlayGame(tuple);
        }

        public void DisableCatapult()
        {
            this.catapultBridge.DisableGame();
        }
        #endregion

        #region LaneChooser
        public void PlayLaneChooser()
        {
            this.threeWayQBridge.PlayGame();
        }

        public void DisableLaneChooser()
        {
            this.threeWayQBridge.DisableGame();
        }
        #endregion
    }
}
