/*
 * Shows a level-up number that first displays the previous level and only switches to the new
 * level when SetLevelAnimatorEvent runs; HideMe deactivates the whole object.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.LevelUp
{
    public class LevelUp : MonoBehaviourV2
    {
        private int level;
        private int previous_level;

        public Text levelTxt;

        public void ApplyModel(LevelUpModel model)
        {
            setLevel(model.previous_level, model.level);
        }

        /// <summary>
        /// Only the new level is stored. The text shows previous_level until SetLevelAnimatorEvent
        /// copies the stored level into it.
        /// </summary>
        public void setLevel(int previous_level, int level)
        {
            this.level = level;
            levelTxt.text = previous_level.ToString();
        }

        public void SetLevelAnimatorEvent()
        {
            levelTxt.text = level.ToString();
        }

        public void HideMe()
        {
            gameObject.SetActive(false);
        }
    }
}
