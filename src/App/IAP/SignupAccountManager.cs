/*
 * Registers a parent account with the API and reports the result on the bus. Signup saves the
 * child form data in ChildFormData for later use and posts the parent form. Success publishes the
 * returned user JSON, and failure publishes the parsed form errors.
 */
using SimpleJson;
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.i18n;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Network;
using Fenremex.App.Login;
using Fenremex.App.User;

namespace Fenremex.App.IAP
{    
    [Singleton]
    public class SignupAccountManager : ISignupAccountManager
    {
        private SmartLogger logger = SmartLogger.GetLogger<SignupAccountManager>();

        [Inject]
        private Bus bus;

        public ChildAccountFormData ChildFormData { get; set; }

        [Inject]
        private IUserManager user_manager;

        [Inject("SafeBasicAuth")]
        private IApiService apiService;
        
        [Inject]
        private ILoginManager loginManager;

        [Inject]
        public SignupAccountManager()
        {
        }

        public void Signup(ParentAccountFormData parentData, ChildAccountFormData childData)
        {
            this.ChildFormData = childData;

            this.CreateParent(parentData);
        }

        private void CreateParent(ParentAccountFormData parentData)
        {
            WWWForm form = new WWWForm();
            form.AddField("fullname", parentData.name);
            form.AddField("email_address", parentData.email);
            form.AddField("password", parentData.password);
            // anonymous_user_id is sent empty on every request.
            form.AddField("anonymous_user_id", string.Empty);

            logger.Debug("Create Parent: name: {0}, email: {1}", parentData.name, parentData.email);

            this.apiService.POST("/v2/parent/register", form, OnApiResponse, OnApiError);
        }

        /// <summary>
        /// Only the "user" object is forwarded; the rest of the reply is not published.
        /// </summary>
        public void OnApiResponse(JsonObject res)
        {
            logger.Debug("----------- OnApiResponse {0}", res);

            this.bus.Publish(
                IAPSignals.model_ParentAccount_Created,
                (JsonObject)res["user"]
            );
        }
        
        public void OnApiError(int resCode, JsonObject resObj)
        {
            logger.Debug("----------- OnApiError {0}:{1}", resCode, resObj);

            // An error without "form_errors" is published with empty form errors.
            object formErrorsObj = null;
            // The null check and the "as" cast mean that a null body, or a form_errors value that
            // is not an object, both fall back to the empty object below.
            JsonObject errorsJson = (resObj != null && resObj.TryGetValue("form_errors", out formErrorsObj)) ? formErrorsObj as JsonObject : null;
            // From an empty object every array stays null, so ParentAccountFormErrors.ToString
            // then returns an empty string.
            ParentAccountFormErrors formErrors = SimpleJson.SimpleJSON.DeserializeObject<ParentAccountFormErrors>(errorsJson ?? new JsonObject());
            
            this.bus.Publish(
                IAPSignals.cmd_Signup_Accounts_Errored,
                formErrors
            );
        }
        
    }
}
