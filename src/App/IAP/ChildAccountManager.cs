/*
 * Posts child-account registration and renewal forms to the API after a store purchase, then turns
 * the JSON reply into user objects and announces the result on the bus. CreateChild and RenewChild
 * each set isRenewing and save the transaction id before posting. OnApiError, which both requests
 * share, reads those two values later to pick the error signal and to fill the support message. A
 * successful registration builds both the parent and the child user, publishes the child, then
 * opens a HUD transaction and logs the parent in. A renewal only rebuilds the child and publishes
 * it as renewed.
 */
using System;
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using SimpleJson;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.i18n;
using Fenremex.App.Login;
using Fenremex.App;
using Fenremex.App.User;

namespace Fenremex.App.IAP
{
    public class ChildAccountManager : IChildAccountManager
    {
        private SmartLogger logger = SmartLogger.GetLogger<ChildAccountManager>();
        private Bus bus;

        [Inject]
        private IUserManager user_manager;

        [Inject("SafeBasicAuth")]
        private IApiService apiService;

        [Inject]
        private ScreenHUD screenHUD;

        [Inject]
        private Babel babel;
		
        [Inject]
        private ILoginManager loginManager;

        [Inject]
        private WelcomeManager welcomeManager;

        /// <summary>
        /// Set by the most recent CreateChild or RenewChild call, and read by OnApiError to choose
        /// between the create and renew error signals.
        /// </summary>
        private bool isRenewing = false;

        /// <summary>
        /// Starts empty and is sent as parent_id on both requests, so until SetParentId is called
        /// the forms carry an empty parent id.
        /// </summary>
        private string parentId = string.Empty;
        /// <summary>
        /// Kept so that the failure message built in OnApiError can quote the purchase's
        /// transaction id.
        /// </summary>
        private string transactionId;

        [Inject]
        public ChildAccountManager(Bus bus)
        {
            this.bus = bus;
            bus.Register(this);
        }

        public void SetParentId(string parentId)
        {
            this.parentId = parentId;
        }

        /// <summary>
        /// Builds the registration form from the purchase data plus the stored parentId and posts
        /// it; the reply arrives in OnRegisterApiResponse or OnApiError.
        /// </summary>
        public void CreateChild(ChildAccountFormData childData)
        {
            // Cleared before the request so that a failure is reported with the create error
            // signal rather than the renew one.
            isRenewing = false;

            WWWForm form = new WWWForm();
            form.AddField("parent_id", parentId);
            form.AddField("fullname", childData.fullname);
            form.AddField("grade_id", childData.gradeId);
            form.AddField("subscription", childData.subscription);
            form.AddField("transaction_id", childData.transactionId);
            form.AddField("store_name", childData.storeName);
            form.AddField("receipt", childData.receipt);

            logger.Debug("parent_id: {0}", parentId);
            logger.Debug("Create Child: {0}", childData.ToString());

            transactionId = childData.transactionId;

            apiService.POST("/v2/parent/child/register", form, OnRegisterApiResponse, OnApiError);
        }

        /// <summary>
        /// Same flow as CreateChild, but it names an existing child by child_id instead of sending
        /// a name and grade, and its failure uses the renew signal.
        /// </summary>
        public void RenewChild(ChildAccountFormData childData)
        {
            isRenewing = true;

            WWWForm form = new WWWForm();
            form.AddField("parent_id", parentId);
            form.AddField("child_id", childData.childId);
            form.AddField("subscription", childData.subscription);
            form.AddField("transaction_id", childData.transactionId);
            form.AddField("store_name", childData.storeName);
            form.AddField("receipt", childData.receipt);

            transactionId = childData.transactionId;

            logger.Debug("Renew Child: {0}", childData.ToString());

            apiService.POST("/v1/parent/child/renew", form, OnRenewApiResponse, OnApiError);
        }

        /// <summary>
        /// Expects res to hold separate "child" and "parent" objects, each with "user" and "token",
        /// and the child also with "membership". Every cast assumes its key is present and holds a
        /// JSON object.
        /// </summary>
        public void OnRegisterApiResponse(JsonObject res)
        {
            logger.Debug("-------- OnApiResponse {0}", res);

            JsonObject childData = (JsonObject)res["child"];
            JsonObject parentData = (JsonObject)res["parent"];

            ParentUser parentUser = (ParentUser)user_manager.CreateUser(
                (JsonObject)parentData["user"],
                (JsonObject)parentData["token"]
            );

            ChildUser childUser = (ChildUser)user_manager.CreateUser(
                (JsonObject)childData["user"],
                (JsonObject)childData["token"],
                (JsonObject)childData["membership"]
            );

            childUser.is_own_child = true;
            logger.Debug("User - Membership: Auto-renew:'{0}', name: '{1}', status: '{2}', isExpired: '{3}'", childUser.membership.is_auto_renew, childUser.membership.name, childUser.membership.status, childUser.membership.is_expired);

			// The child is published before the parent login begins.
			this.bus.Publish(IAPSignals.model_ChildAccount_Created, childUser);
				
			// A HUD transaction is opened, then the parent is logged in with the user and token
			// that the register call returned.
			screenHUD.BeginTransaction("1d8c2722844c28c2b7222067e030f740");
			loginManager.LoginUser(parentUser);
        }

        /// <summary>
        /// Unlike the register reply, the renew reply carries user, token and membership at its top
        /// level.
        /// </summary>
        public void OnRenewApiResponse(JsonObject res)
        {
            logger.Debug("-------- OnApiResponse {0}", res);

            ChildUser userChild = (ChildUser)user_manager.CreateUser(
                (JsonObject)res["user"],
                (JsonObject)res["token"],
                (JsonObject)res["membership"]
            );

            userChild.is_own_child = true;

            logger.Debug("User - Type: '{0}'", userChild.user_type);
            logger.Debug("User - Membership: Auto-renew:'{0}', name: '{1}', status: '{2}', isExpired: '{3}'", userChild.membership.is_auto_renew, userChild.membership.name, userChild.membership.status, userChild.membership.is_expired);
			
			this.bus.Publish(IAPSignals.model_ChildAccount_Renewed, userChild);
        }

        /// <summary>
        /// Shared failure handler for both requests; it opens a HUD transaction first. If the body
        /// has "domain_errors", it shows a localized message and hands the create or renew error
        /// signal to the HUD error, then returns. Otherwise it publishes that same signal with an
        /// empty string array.
        /// </summary>
        public void OnApiError(int resCode, JsonObject resObj)
        {
            logger.Error("----------- OnApiError {0}:{1}", resCode, resObj);

			screenHUD.BeginTransaction("da39a3ee5e6b4b0d3255bfef95601890afd80709");
            object formErrors = null;

            string[] errors = new string[0];
            if (resObj.TryGetValue("domain_errors", out formErrors))
            {
                errors = SimpleJson.SimpleJSON.DeserializeObject<string[]>(resObj["domain_errors"].ToString());

                string message = babel.GetText("CHILD_REGISTRATION_FAILED");
                // The localized text takes the support email as {0} and the transaction id as {1};
                // a text with neither placeholder is shown unchanged.
                string contactMessage = string.Format(message, welcomeManager.supportEmail, transactionId);
                string signal = isRenewing ? IAPSignals.cmd_ChildAccount_Renew_Errored : IAPSignals.cmd_ChildAccount_Create_Errored;
                screenHUD.ShowError(contactMessage, signal, null);
                screenHUD.SetIsSecondEnabled(false);
                return;
            }

            // Reaching this line means the body had no "domain_errors" key, so errors is still the
            // zero-length array and this always logs 0.
            logger.Debug("-----------Errors Count: '{0}'", errors.Length);

            bus.Publish(
                isRenewing ? IAPSignals.cmd_ChildAccount_Renew_Errored : IAPSignals.cmd_ChildAccount_Create_Errored, 
                errors
            );
        }

    }
}
