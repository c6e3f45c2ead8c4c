/*
 * Runs the catapult minigame in an additively loaded scene and passes it the question data once
 * that scene is active. PlayGame stores the tuple before loading starts. When the scene reports it
 * is loaded and active, matched by this loader's scene name, the tuple is published to the scene
 * parent. DisableGame deactivates the scene parent and sets the time scale back to 1.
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
    public class CatapultBridge : MonoBehaviourV2
    {
        public SceneAdditiveLoader sceneLoader;

        private CatapultQuestionTuple questionTuple;

        public void PlayGame(CatapultQuestionTuple tuple)
        {
            // The tuple is stored first because it is only published later, from
            // OnSceneLoadedAndActivated.
            this.questionTuple = tuple;
            this.sceneLoader.LoadGameAsync();
            this.sceneLoader.PlayGameNow();
        }

        public void DisableGame()
        {
            bus.Publish("cmd://catapult/onDeActivateSceneParent");
            Time.timeScale = 1;
        }

        [Subscribe("cmd://3wayq/OnSceneLoadedAndActivated")]
        public void OnSceneLoadedAndActivated(string sceneName)
        {
            // Both bridges subscribe to this topic, so the scene name decides which bridge reacts.
            if (sceneName == this.sceneLoader.SceneName)
            {
                bus.Publish("cmd://catapult/onActivateSceneParent", this.questionTuple);
            }
        }
    }

    public class CatapultQuestionTuple
    {
        public bool IsOnBoardingCheck = true;
        public QuestionDisplayType displayType { get; set; }
        public ChoiceQuestionModel model { get; set; }
    }
}
