/*
 * Test screen for guest login. Clicking the button calls the auth service's guest login and shows
 * the JSON reply, or the error code and body, in a text field.
 */
using Fenremex.Core.Network;
using Fenremex.Core.IOC;
using UnityEngine.UI;
using SimpleJson;
using Fenremex.Core.Logging;

namespace Fenremex.TDD
{
    public class ux_Oauth2_GuestLogin : MonoBehaviourV2
    {
        public Button guestLoginButton;
        public Text jsonResponseText;
        [Inject] private IAuthService auth;
        [Inject] private IApiService apiService;

        protected override void AfterAwake()
        {
            guestLoginButton.onClick.AddListener(GuestLogin);
        }

        protected override void OnDisable()
        {
            // Removes every listener on the button, not only GuestLogin.
            guestLoginButton.onClick.RemoveAllListeners();
        }

        private void GuestLogin()
        {
            logger.Debug("--------Login as guest");
            auth.LoginWithGuest(OnApiSuccess, OnApiError);
        }
        
        private void OnApiSuccess(JsonObject res)
        {
            logger.Debug("--------OnApiResponse!");
            logger.Debug("-------- Resp: {0}", res);

            // Shows the raw JSON text of the reply.
            jsonResponseText.text = res.ToString();
        }

        private void OnApiError(int resCode, JsonObject resObj)
        {
            logger.Debug("--------OnApiFailure!");
            // Example: code 401 with body {"error":"x"} shows "Resp: 401:{"error":"x"}".
            jsonResponseText.text = string.Format("Resp: {0}:{1}", resCode, resObj);
        }
    }
}
