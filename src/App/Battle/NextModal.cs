/*
 * Next button panel of the end screen. After injection it sets its button to publish the
 * end-mission click with localized text. It hides itself when the next-modal pressed message
 * arrives, and Enable shows it and fires its Appear trigger.
 */
using Fenremex.Core.IOC;
using Fenremex.App.UI;

using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.ZeroQ;
using Fenremex.App.SplashBattle;

namespace Fenremex.App.Battle
{
    public class NextModal : MonoBehaviourV2
    {
        [InjectComponent("nextButton")]
        private ActionButton nextButton;

        [Inject]
        private Fenremex.Core.i18n.Babel babel;

        [Inject]
        private OpponentsManager opponentsManager;

        private Animator animator;

        protected override void AfterAwake()
        {
            nextButton.ApplyModel(new ButtonModel()
                {
                    command = "cmd://splash-battle/EndMissionButton/Click",
                    text = babel.GetText("Next"),
                });
          // Enable uses this cached animator, so Enable must not run before AfterAwake.
          animator =  GetComponent<Animator>();
        }


        [Subscribe("cmd://next-modal/btn-pressed")]
        public void Disable()
        {
            gameObject.SetActive(false);
        }

        public void Enable()
        {
            gameObject.SetActive(true);
            animator.SetTrigger("Appear");
        }
    }
}
