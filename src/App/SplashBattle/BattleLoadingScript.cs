/*
 * Centers its text and fills it with the localized splash battle loading message once injection
 * has finished.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.SplashBattle
{
    public class BattleLoadingScript : MonoBehaviourV2
    {
        [Inject]
        private Fenremex.Core.i18n.Babel babel;

        [InjectComponent("Text")]
        private Text text;

        protected override void AfterAwake()
        {
            text.alignment = TextAnchor.MiddleCenter;
            text.text = babel.GetText("Splash battle loading info");
        }
    }
}
