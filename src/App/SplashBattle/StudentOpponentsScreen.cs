/*
 * Opponents screen. Each time it is enabled it asks OpponentsManager for opponents, and it shows
 * the header from the updated opponents model. It builds a battle popup when a tile asks for one,
 * and destroys that popup on cancel, challenge, challenge-accepted or completed messages.
 */
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.SplashBattle
{
    public class StudentOpponentsScreen : MonoBehaviourV2
    {
        public ScreenBuilder popupScreen;

        [Inject]
        OpponentsManager manager;

        [InjectComponent("headerTitle")]
        Text headerTitle;

        [InjectComponent("opponents")]
        RectTransform battleStatusList;
        public ScrollRect battleStatusListScroller;

        protected override void AfterAwake()
        {
            base.AfterAwake();
            // Binds the injected opponents list as the scroll view's content, so the list scrolls
            // inside battleStatusListScroller.
            battleStatusListScroller.content = battleStatusList;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Runs on every enable, so returning to the screen requests the list again.
            manager.GetOpponents();
        }

        [Subscribe("model://opponents-list/updated")]
        public void ApplyModel(OpponentsScreenModel model)
        {
            headerTitle.text = model.header;
        }

        [Subscribe("cmd://opponents-list/battle-popup-show")]
        public void OnBattleTileClicked()
        {
            // The popup lives until one of the four handlers below destroys it.
            popupScreen.Build();
        }

        [Subscribe("cmd://splash-battle/cancel")]
        public void HidePopup()
        {
            popupScreen.DestroyScreen();
        }

        [Subscribe("cmd://splash-battle/challenge")]
        public void OnChallengeClicked()
        {
            popupScreen.DestroyScreen();
        }

        [Subscribe("cmd://splash-battle/challenge-accepted")]
        public void OnChallengedClicked()
        {
            popupScreen.DestroyScreen();
        }

        [Subscribe("cmd://splash-battle/completed")]
        public void OnCompleted()
        {
            popupScreen.DestroyScreen();
        }
    }
}
