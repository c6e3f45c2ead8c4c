/*
 * Test scene for the shop screen. The builder object is hidden at awake. Once the login manager is
 * ready it logs in a fixed test user, and on the user-changed message it shows the builder and
 * publishes the shop show message.
 */
using Fenremex.App.Assessment;
using Fenremex.App.GoodieShop;
using Fenremex.App.Login;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Serializing;
using UnityEngine;
using Fenremex.Core.Audio;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;

namespace Fenremex.TDD {
    public class ux_ShopScreen : MonoBehaviourV2 {

        public GameObject simpleBuilderGo;

        [Inject]
        LoginManager loginManager;
        [Inject]
        ShopManager shopManager;

        #region LoginManager
        [Subscribe("model://login-manager/updated")]
        public void LoginManagerReady() {
            loginManager.LoginUser("demo-child", "<password>");
        }
        #endregion

        protected override void AfterAwake (){
            // Keeps the builder hidden until a logged-in user exists.
            simpleBuilderGo.SetActive (false);
        }

        #region UserChanged
        [Subscribe("model://current/user/changed")]
        public void UserChanged() {
            // Activated before publishing so the shop view is active when the show message goes
            // out.
            simpleBuilderGo.SetActive(true);
            bus.Publish ("model://shop/show");
        }
        #endregion
    }
}
