namespace Fenremex.App
{
    public class WorkflowSignals
    {
        /// <summary>
        /// Login-related addresses: a general login, a login error, and logins started from the
        /// user tiles, landing guest, and parent account overview paths.
        /// </summary>
        public const string cmd_User_Login = "cmd://user/login";
        public const string cmd_User_LoginError = "cmd://user/login-error";
        public const string cmd_UserTiles_User_Login = "cmd://user-tiles/user/login";
        public const string cmd_Landing_Guest_Login = "cmd://landing/guest/login";
        public const string cmd_Parent_AccountOverview_Child_Login = "cmd://parent/account-overview/child/login";

        public const string cmd_TheApp_Sidk_Closed = "cmd://the-app/sidk/closed";

        /// <summary>
        /// One start address for each workflow: student, login, parent, and IAP.
        /// </summary>
        public const string cmd_TheApp_StudentWorkflow_Start = "cmd://the-app/student-workflow/start";
        public const string cmd_TheApp_LoginWorkflow_Start = "cmd://the-app/login-workflow/start";
        public const string cmd_TheApp_ParentWorkflow_Start = "cmd://the-app/parent-workflow/start";
        public const string cmd_TheApp_IAPWorkflow_Start = "cmd://the-app/iap-workflow/start";

        public const string cmd_TheApp_Notification_Start = "cmd://the-app/notification/start";

        // Other
        public const string cmd_TheApp_Refresh = "cmd://the-app/refresh";
        /// <summary>
        /// App-level addresses for refresh, going to the background, and update.
        /// </summary>
        public const string cmd_TheApp_InBackground = "cmd://the-app/in-background";
        public const string cmd_TheApp_Update = "cmd://the-app/update";

        // load settings (load module)
        public const string cmd_Settings_Enter = "cmd://settings/enter"; 
    }
}
