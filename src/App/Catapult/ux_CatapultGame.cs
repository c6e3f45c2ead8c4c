/*
 * Test harness that loads the catapult question test case and passes its JSON to the proxy screen.
 * It logs in with fixed test credentials once the login manager publishes its update signal.
 */
using UnityEngine;

using Fenremex.App.Catapult;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.TDD;
using Fenremex.App.Login;

using Fenremex.App.Mission;
using Fenremex.Core.Logging;
using Fenremex.Core;
using SimpleJson;

namespace Fenremex.App.Catapult
{
    /// <summary>
    /// The base class loads JSON from TestCaseURL; ApplyModel below receives it and sends it to the
    /// proxy.
    /// </summary>
    public class ux_CatapultGame : ComponentTester<JsonObject>
    {
        [InjectComponent("proxy")]
        CatapultProxyScreen proxy;

        [Inject] LoginManager loginManager;

        protected override string TestCaseURL
        {
            get { return "/mission/question-type/catapult"; }
        }

        [Subscribe("model://login-manager/updated")]
        public void LoginManagerReady() {
            // Runs on every login-manager update signal, so the login is repeated each time that
            // signal arrives.
            loginManager.LoginUser("testpupil01", "password");
        }

        /// <summary>
        /// The two trailing arguments go to the proxy as null and false; this harness supplies no
        /// further context.
        /// </summary>
        void ApplyModel(JsonObject model) {
            proxy.ApplyModel (model, null, false);
        }
    }
}
