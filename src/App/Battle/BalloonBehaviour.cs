/*
 * Drives one thrown balloon. On start it picks a random color pair and one of the numbered throw
 * animations. Its splash callback publishes the splash message that BattleEndScreen handles, and
 * OnDoneDestroy removes the balloon.
 */
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Fenremex.App.ThreeWayQ;

namespace Fenremex.App.Battle
{
    public class BalloonBehaviour : MonoBehaviourV2
    {
       public Animator animator;

       public Image Target1;
       public Image Target2;
       public List<Color> skinColor;
       public List<Color> reflectColor;
       public int throwAnimationAmount = 12;
        private SkipmescriptWithColors skipMeScriptWithColors;

        private void Start()
        {
            // The same index picks from both lists, so reflectColor needs at least as many entries
            // as skinColor.
            int randNum = Random.Range(0, skinColor.Count);
            Target1.color = skinColor[randNum];
            Target2.color = reflectColor[randNum];

            // Integer Random.Range excludes its upper bound, so with the default of 12 this plays
            // Throw1 through Throw11.
            var index = Random.Range(1, throwAnimationAmount);
            var animationName = "Throw" + index;

            animator.Play(animationName);
        }

        public void OnDoneDestroy()
        {
            Destroy(this.gameObject);
        }

        public void OnSplash()
        {
            bus.Publish("cmd://SplashBattle/Splash");
        }
    }
}
