/*
 * Sets up the splash battle button. On awake it binds the click command and configures the label
 * to fit its text. On each enable it fills the label with the localized text in upper case.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using SimpleJson;
using Fenremex.App.UI;
using Fenremex.Core.i18n;

using Fenremex.App.ParentHome.Models;

namespace Fenremex.App.ParentHome.UIManagers
{
    public class ParentHomeSplashBattleButton : MonoBehaviourV2
    {

        [Inject] private Babel babel;

        [InjectComponent("splashBattleButton")] private Text splashBattleButton;

        public ImageButton btnSplashBattle;

        protected override void AfterAwake()
        {
            // Only the command is set here; the label text is written separately in OnEnable.
            btnSplashBattle.ApplyModel(new ButtonModel
            {
                command = "cmd://parent-home/splashbattle-button/click",
            });

            splashBattleButton.alignment = TextAnchor.MiddleCenter;
            splashBattleButton.horizontalOverflow = HorizontalWrapMode.Wrap;
            splashBattleButton.verticalOverflow = VerticalWrapMode.Truncate;
            // Wrapping, truncation and best fit together shrink long translations to fit inside
            // the label instead of spilling out.
            splashBattleButton.resizeTextForBestFit = true;
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            string splashBatlleText = babel.GetText("Parent Home Splash Battle Icon");

            // Upper-casing happens after translation, so a translated label such as "Play" is
            // shown as "PLAY".
            splashBattleButton.text = splashBatlleText.ToUpper();

        }

    }


}
