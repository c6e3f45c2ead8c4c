/*
 * Holds the address strings that the purchase and signup flows publish on the bus or attach to
 * buttons and HUD errors.
 */
namespace Fenremex.App.IAP
{
    public class IAPSignals
    {
        /// <summary>
        /// SignupAccountManager publishes this with the "user" JsonObject from the register reply.
        /// </summary>
        public const string model_ParentAccount_Created = "model://parent-account/created";
        public const string cmd_Signup_Accounts_Create = "cmd://iap/signup-accounts/create";
        /// <summary>
        /// Its payload is a ParentAccountFormErrors object.
        /// </summary>
        public const string cmd_Signup_Accounts_Errored = "cmd://iap/signup-accounts/errored";

        public const string cmd_ChildAccount_Renew = "cmd://parent/account-overview/child/renew";

        public const string cmd_Signup_Parent_Success = "cmd://iap/signup-accounts/parent-success";

        /// <summary>
        /// ChildAccountManager publishes these with the new or renewed ChildUser as the payload.
        /// </summary>
        public const string model_ChildAccount_Created = "model://child-account/created";
        public const string model_ChildAccount_Renewed = "model://child-account/renewed";

		public const string cmd_Welcome_Buy = "cmd://iap/welcome/buy";
		public const string cmd_Welcome_MoreInformation = "cmd://iap/welcome/more-information";

		/// <summary>
		/// The buy buttons on the closed-school and locked-mission screens send these commands.
		/// </summary>
		public const string cmd_SIDKClosed_Buy = "cmd://iap/sidk-closed/buy";
		public const string cmd_MissionLocked_Buy = "cmd://iap/mission-locked/buy";

        public const string cmd_ChildAccount_Create = "cmd://iap/child-account/create";
        /// <summary>
        /// Either published with a string array, or given to the HUD error when the server returns
        /// domain errors.
        /// </summary>
        public const string cmd_ChildAccount_Create_Errored = "cmd://iap/child-account/create-errored";
        public const string cmd_ChildAccount_Renew_Errored = "cmd://iap/child-account/renew-errored";

        /// <summary>
        /// Published with true once the store prices are set.
        /// </summary>
        public const string model_Shop_Updated = "model://iap/shop/updated";
        public const string cmd_ChildAccount_Buy = "cmd://iap/shop/buy";
        public const string cmd_Shop_Renew = "cmd://iap/shop/renew";
    }
}
