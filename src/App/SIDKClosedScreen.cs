/*
 * Sets up a closed-classroom screen: a localized header, info title and description, a buy button
 * that sends cmd_SIDKClosed_Buy, and a close button with a fixed command string.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;
using Fenremex.App.IAP;
using Fenremex.App.UI;
using UnityEngine.UI;

namespace Fenremex.App
{
    public class SIDKClosedScreen : MonoBehaviourV2
    {
        [Inject]
        private Babel babel;

        [InjectComponent("headerTitle")]
        private UnityEngine.UI.Text headerTitle;

		[InjectComponent("infoTitle")]
		private UnityEngine.UI.Text infoTitle;

		[InjectComponent("description")]
		private UnityEngine.UI.Text description;
        
		[InjectComponent("buyButton")]
		private ActionButton buyButton;

		[InjectComponent("closeButton")]
		private CommandButton closeButton;
        
        /// <summary>
        /// All texts and commands are set once, on wake. The close command is a literal address
        /// that is not among the IAPSignals constants.
        /// </summary>
        protected override void AfterAwake()
        {
            headerTitle.text = babel.GetText("Join the Fenremex family!");
			
			infoTitle.text = babel.GetText("School closed");

            description.text = babel.GetText("Sorry, Fenremex in the classroom is closed. You can only play during schooltime!");

            buyButton.ApplyModel(new ButtonModel() {
				command = IAPSignals.cmd_SIDKClosed_Buy,
                text = babel.GetText("Buy Fenremex"),
            });

			closeButton.command = "cmd://sidk-closed/close";
        }
        
    }
}
