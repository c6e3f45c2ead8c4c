/*
 * Test screen for token login. ApplyModel turns a JSON object into an OAuth2Token, installs it in
 * the auth service and then requests "/v2/me". The reply, or the error body titled with its status
 * code, is shown in the "JsonOutput" pretty printer. It also listens for the refresh-token-expired
 * command and shows that error object.
 */
using UnityEngine;
using SimpleJson;
using Fenremex.Core.Network;
using Fenremex.Core.IOC;
using Fenremex.App.UI;
using Fenremex.App;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;

namespace Fenremex.TDD
{
    public class ux_Oauth2_TokenLogin : ComponentTester<JsonObject>
    {
        protected override string TestCaseURL
        {
            get
            {
                return "/components/users-OAuth2/token";
            }
        }

        [Inject] private IAuthService auth;
        [Inject] private IApiService apiService;
        [InjectComponent("JsonOutput")]
        JsonPrettyPrint jsonPrettyPrint;

        protected override void AfterAwake()
        {
            base.AfterAwake();

            // Resolves the mock user module from the graph; the returned instance is not kept.
            graph.Get<IUserModuleMock>();
        }

        void ApplyModel(JsonObject data)
        {
            var oauthToken = new OAuth2Token(data);
            // The token is installed before the GET is issued, so the request starts only once the
            // auth service holds it.
            auth.InitializeOAuthToken(oauthToken);
            apiService.GET("/v2/me", OnApiSuccess, OnApiError);

        }

        private void OnApiSuccess(JsonObject res)
        {
            logger.Debug("--------OnApiResponse!");
            logger.Debug("-------- Resp: {0}", res);

            jsonPrettyPrint.DisplayJson(res);
        }

        private void OnApiError(int resCode, JsonObject resObj)
        {
            logger.Debug("--------OnApiFailure!");
            // The status code becomes the display's second argument, next to the error body.
            jsonPrettyPrint.DisplayJson(resObj, resCode.ToString());
        }

        [Subscribe("cmd://oauth2/refresh-token/expired")]
        public void OnRefreshTokenExpired(JsonObject errorObj)
        {
            // Logs the "error" and "error_description" fields, then shows the whole error object.
            logger.Debug("Refresh token expired, {0}: {1}", (string)errorObj["error"], (string)errorObj["error_description"]);
            jsonPrettyPrint.DisplayJson(errorObj);
        }

        
    }
}
