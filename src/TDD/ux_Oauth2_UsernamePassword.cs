/*
 * Test screen for username and password login. ApplyModel passes the model's credentials to the
 * auth service, and the result is shown in the "JsonOutput" pretty printer: the reply on success,
 * or the error body with its status code on failure. AfterAwake also resolves the mock user module
 * from the graph.
 */
using Fenremex.Core.Network;
using Fenremex.App.UI;
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.App;
using Fenremex.Core.Logging;
using SimpleJson;

namespace Fenremex.TDD
{
    public class ux_Oauth2_UsernamePassword : ComponentTester<test_LoginUsernamePasswordModel>
    {
        protected override string TestCaseURL
        {
            get
            {
                return "/components/users-OAuth2/username-password";
            }
        }

        [Inject] private IAuthService auth;
        [InjectComponent("JsonOutput")]
        JsonPrettyPrint jsonPrettyPrint;

        protected override void AfterAwake()
        {
            base.AfterAwake();
            // Resolves the mock user module; the returned instance is not kept.
            graph.Get<IUserModuleMock>();
        }

        void ApplyModel(test_LoginUsernamePasswordModel model)
        {
            Login(model);

        }

        private void Login(test_LoginUsernamePasswordModel model)
        {
            logger.Debug("--------Login");
            // Credentials go through unchanged; null fields are passed on as they are.
            auth.LoginWithUsernameAndPassword(model.username, model.password, OnApiSuccess, OnApiError);
            
        }

        private void OnApiSuccess(SimpleJson.JsonObject res)
        {
            logger.Debug("--------OnApiResponse!");
            logger.Debug("-------- Resp: {0}", res);
            jsonPrettyPrint.DisplayJson(res);
        }

        private void OnApiError(int resCode, SimpleJson.JsonObject resObj)
        {
            logger.Debug("--------OnApiFailure!");
            // The numeric code is shown as text alongside the error body.
            jsonPrettyPrint.DisplayJson(resObj, resCode.ToString());
        }
    }
}
