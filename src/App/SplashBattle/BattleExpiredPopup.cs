/*
 * Fills the battle-expired popup with localized title, loss and explanation texts and an Ok button
 * when the expired-screen show message arrives.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

using Fenremex.App.UI;

using UnityEngine;
using UnityEngine.UI;



namespace Fenremex.App.SplashBattle
{
  public class BattleExpiredPopup : MonoBehaviourV2
  {
        [InjectComponent("title")]
        private Text title;

		[InjectComponent("youLost")]
        private Text youLost;

		[InjectComponent("explanation")]
        private Text explanation;

		[InjectComponent("actionButton")]
        private ActionButton actionButton;

        [Inject]
        private Fenremex.Core.i18n.Babel babel; 

        /// <summary>
        /// The model is not read. The Ok button publishes the expired-screen ok message with the
        /// forward button sound.
        /// </summary>
        [Subscribe("cmd://splash-battle/expired-screen/show")]
        public void ApplyModel(BattleItemModel model)
        {
			title.text = babel.GetText("Time is up!");
			youLost.text = babel.GetText("You lost...");
			explanation.text = babel.GetText("Timeout Text");


			actionButton.ApplyModel(new ButtonModel()
			{
                text = babel.GetText("Ok"),
                command = "cmd://splash-battle/expired-screen/ok",
                audioFX_clipName = "sfx://button/forward"
			});
        }
    }
}
