/*
 * Runs the lane-chooser minigame in an additively loaded scene. Loading starts only when a
 * lane-chooser message says one is coming, and PlayGame then plays it. When that scene is active,
 * the master audio listener is turned off. DisableGame turns the listener back on and sets the
 * time scale back to 1.
 */
using Fenremex.App.Mission;
using Fenremex.App.SceneLoaders;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;

namespace Fenremex.App.Bridges
{
    public class ThreeWayQBridge : MonoBehaviourV2
    {
        public AudioListener masterAudioListener;
        public SceneAdditiveLoader sceneLoader;


        #region API
        public void PlayGame()
        {
            this.sceneLoader.PlayGameNow();
        }

        public void DisableGame()
        {
            bus.Publish("cmd://3wayq/onDeActivateSceneParent");
            if (this.masterAudioListener != null)
            {
                this.masterAudioListener.enabled = true;
            }
            Time.timeScale = 1;
        }
        #endregion

        #region API_CallBack
        [Subscribe("cmd://3wayq/OnSceneLoadedAndActivated")]
        public void OnSceneLoadedAndActivated(string sceneName)
        {
            if (sceneName == this.sceneLoader.SceneName)
            {
                // The listener stays off while the minigame scene is active, and DisableGame turns
                // it back on.
                this.masterAudioListener.enabled = false;
                bus.Publish("cmd://3wayq/onActivateSceneParent");
            }
        }

        [Subscribe("cmd://lane-chooser/shadow")]
        public void LoadLaneChooserAsync(LaneChooserModel shadow)
        {
            // The scene is loaded ahead of time only when this flag is set; otherwise this bridge
            // starts no load.
            if (shadow.will_lane_chooser)
            {
                this.sceneLoader.LoadGameAsync();
            }
        }
        #endregion
    }
}
