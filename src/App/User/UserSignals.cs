/*
 * Holds the model signal keys for the current user, the login and user managers, and changes to
 * user data.
 */
namespace Fenremex.App.User
{
	public static class UserSignals
	{
		public const string model_Current_User = "model://current/user";
		public const string model_Current_User_Changed = "model://current/user/changed";
		public const string model_LoginManager_Updated = "model://login-manager/updated";
        public const string model_UserManager_Updated = "model://user-manager/updated";
		/// <summary>
		/// This key and the next differ only by a final letter, so sender and listener must use the
		/// same constant.
		/// </summary>
		public const string model_Current_User_Data_Change = "model://current/user/data/change";
        public const string model_Current_User_Data_Changed = "model://current/user/data/changed";
	}
}
