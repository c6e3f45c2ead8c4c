/*
 * Shows a localized, centered time's-up message, set once when the screen awakes, with the text
 * supplied by the injected Babel.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;
using UnityEngine.UI;
using UnityEngine;

namespace Fenremex.App.LiveBattle
{
    public class TimeUpScreen : MonoBehaviourV2
    {
        [Inject]
        private Babel babel;

        [InjectComponent("timeUpMessage")]
        private Text timeUpText;

        protected override void AfterAwake()
        {
            timeUpText.alignment = TextAnchor.MiddleCenter;
            timeUpText.text = babel.GetText("Time's up...");
        }
		
        /// <summary>
        /// Empty per-frame hook; nothing changes after awake.
        /// </summary>
        void Update () {
            
        }
    }
}
