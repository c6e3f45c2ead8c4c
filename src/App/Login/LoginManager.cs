/*
 * Logs a user in with a username and password, as a guest, or from a stored record, and publishes
 * the resulting current user on the bus. Credential logins and new-guest logins go through the
 * auth service to OnApiSuccess or OnApiError. Every successful path then meets in LoginByToken,
 * which installs the token and requests /v2/me, and in TokenLoginSuccess, which creates or updates
 * the user, prepares its avatar and announces it. Bus handlers for logout, locale change, token
 * refresh and refresh-token expiry clear or rewrite the shared currentUser and currentToken.
 * Readiness is published once: when no stored user exists, after the first finished login, or
 * after a refresh token expires.
 */
using System;
using System.Collections.Generic;
using SimpleJson;

using Fenremex.Core.Logging;
using Fenremex.App.User;
using Fenremex.Core.Network;
using Fenremex.Core.i18n;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;

namespace Fenremex.App.Login
{

	/// <summary>
	/// Shape of the error body from the auth service, filled by OnApiError and published with the
	/// login-error message.
	/// </summary>
	public class LoginError{
		public string error;
		public string error_description;
	}

	public class LoginManager : ILoginManager
	{
		SmartLogger logger = SmartLogger.GetLogger<LoginManager> ();

        private Bus bus;
		private Babel babel;

		IApiService apiService;
		IAuthService auth;
		IUserManager user_manager;

		private JsonObject token_response;
		private JsonObject me_response;

		private OAuth2Token currentToken;
		private BaseUser currentUser;

        /// <summary>
        /// True only during a fresh guest login, so CreateUser marks the new user as a guest; it is
        /// reset once the user is created.
        /// </summary>
        private bool is_guest_user = false;
        
        /// <summary>
        /// Latches on the first UpdateReadyStatus call, so the updated message is published at most
        /// once per instance.
        /// </summary>
        private bool ready = false;

        [Inject]
		public LoginManager (Bus bus, Babel _babel, [Inject("SafestOAuth2")] IApiService _api_service, IAuthService _auth, IUserManager user_manager)
		{
            this.bus = bus;
			this.babel = _babel;
			this.apiService = _api_service;
			this.auth = _auth;
			this.user_manager = user_manager;

            this.bus.Register( this );
        }

        [Subscribe("model://user-manager/updated")]
        public void WhenUserManagerUpdated( bool updated) {
			BaseUser loggedinUser = user_manager.LoggedinUser;
            // With no stored user there is nothing to restore, so the manager just becomes ready
            // and waits for an explicit login.
            if (loggedinUser == null) { // no user logged in yet
                UpdateReadyStatus();
                return;
            }

            logger.Debug("Loggedin user found {0}", loggedinUser.id);
            this.LoginUser(loggedinUser);
        }

		[Subscribe("cmd://user/forgot-nickname")]
		public void ForgotUsername ()
		{
			string url = babel.GetText ("https://funlearning.fenremex.com/recover/username");
			UnityEngine.Application.OpenURL (url);
		}

		[Subscribe("cmd://user/forgot-password")]
		public void ForgotPassword ()
		{
			string url = babel.GetText ("https://funlearning.fenremex.com/recover/password");
			UnityEngine.Application.OpenURL (url);
		}

		/// <summary>
		/// Clearing both the user and the installed token means the next login starts from nothing;
		/// logout reuses this method for the same reset.
		/// </summary>
		[Subscribe("cmd://settings/locale/changed")]
		public void WhenLocaleChanged(bool modified)
		{
			// invalidate user
			currentUser = null;

			// invalidate token
			SetToken(null);
		}

        [Subscribe("cmd://user/logout")]
		public void WhenUserLogout()
        {
			logger.Debug("User logout: {0}", currentUser == null ? null : (object)currentUser.id);
			WhenLocaleChanged (false);

            // The stored login is removed, and publishing null as the current user tells
            // subscribers no one is logged in.
            user_manager.RemoveLoggedinUser();

            bus.Publish("model://current/user", null);
		}

		[Subscribe("cmd://oauth2/access-token/refreshed")]
		public void WhenAccessTokenRefreshed(){
			// update user information and save
			currentUser.token = currentToken;
			user_manager.UpdateUser(currentUser);
		}

		[Subscribe("model://current/user/data/change")]
		public void WhenUserDataChange(BaseUser user){
            currentUser = user;
			user_manager.UpdateUser(currentUser);
		}

        /// <summary>
        /// The error fields are set and the user is published before logout clears currentUser, so
        /// listeners still get the reason the session ended.
        /// </summary>
        [Subscribe("cmd://oauth2/refresh-token/expired")]
        public void WhenRefreshTokenExpired(JsonObject errorObj) {

			// update user object to hold latest refresh_token errors
			currentUser.http401_error_code = (string)errorObj["error"];
			currentUser.http401_error_description = (string)errorObj["error_description"];

			bus.Publish ("model://blabla", currentUser);
            this.WhenUserLogout();
            this.UpdateReadyStatus();
        }

        //*** INTERFACE - START

        public List<BaseUser> GetUsersByCurrentLocale() {
            return user_manager.GetUsersByCurrentLocale();
        }

		public List<BaseUser> DeleteUser( BaseUser user ){
            
            List<BaseUser> users = user_manager.DeleteUser(user);
            bus.Publish("cmd://user/deleted");
            return users;
		}

		/// <summary>
		/// A null currentUser makes TokenLoginSuccess build a new user from the responses instead
		/// of updating a stored one.
		/// </summary>
		public void LoginUser(string username, string password){
			currentUser = null;
			is_guest_user = false;

            auth.LoginWithUsernameAndPassword (username, password, OnApiSuccess, OnApiError);
		}

        /// <summary>
        /// Keeping the stored user as currentUser makes TokenLoginSuccess update it with the fresh
        /// profile.
        /// </summary>
        public void LoginUser(BaseUser user)
        {
            currentUser = user;
            LoginByToken(user.token);
        }

		/// <summary>
		/// A guest already stored for this locale is reused through its token; only when none
		/// exists is a new guest requested.
		/// </summary>
		public void LoginGuestUser()
		{
			BaseUser guestUser = user_manager.GetGuestByCurrentLocale ();
			if (guestUser == null) {
				is_guest_user = true;
				auth.LoginWithGuest (OnApiSuccess, OnApiError);
			} 
			else {
				currentUser = guestUser;
                LoginByToken(guestUser.token);
			}
		}

		//*** INTERFACE - END	


        //*** INTERNAL METHODS - START

        private void OnApiSuccess(JsonObject res)
        {
            token_response = res;
            LoginByToken(new OAuth2Token(res));
        }

        private void OnApiError(int statusCode, JsonObject resp)
        {
            LoginError loginError = SimpleJSON.DeserializeObject<LoginError>(resp);
            bus.Publish("cmd://user/login-error", loginError);
        }

		// login user by access tokens
		// is also used to login a stored user
        // set current auth tokens and retrieve non-safe user information /v2/me with apiService
		private void LoginByToken(OAuth2Token auth_token)
		{
			SetToken (auth_token);
			apiService.GET("/v2/me", TokenLoginSuccess, null);
		}

		private void TokenLoginSuccess(JsonObject res)
		{
			me_response = res;

			// create an users object loaded with the token and data received back
			// check logged user to update instead of create
			if (currentUser == null)
			{
				// Both responses and the guest flag are cleared after a new user is built, so the
				// next login starts clean.
				currentUser = user_manager.CreateUser (me_response, token_response, null, this.is_guest_user);
				this.is_guest_user = false;
				me_response = null;
				token_response = null;
			}
			else {
				user_manager.UpdateUser(currentUser, me_response);
			}

			logger.Debug("current loggedin user id: {0}", currentUser.id);

			// clear error after succesfull login
			currentUser.http401_error_code = String.Empty;
			currentUser.http401_error_description = String.Empty;

			// Announcements wait for the avatar; the changed message goes out only for users who
			// can play, while data/changed always follows with a null payload.
			user_manager.PrepareAvatar(currentUser, () => {

				// update user manager
				user_manager.SetLoginUser(currentUser);

				// notify current user - loggedin or permissions changed
				bus.Publish ("model://current/user", currentUser);
				if (currentUser.can_play)
				{
					bus.Publish ("model://current/user/changed", currentUser);
				}

				// notify user component & listeners if current user data changed
			    // must reload user - because could be different user
				bus.Publish ("model://current/user/data/changed", null);

				// notify login manager is ready
				UpdateReadyStatus();
			});
		}

		private void SetToken(OAuth2Token token)
		{
			currentToken = token;
			auth.InitializeOAuthToken(currentToken);
		}

        private void UpdateReadyStatus()
        {
            if (ready) return;
            ready = true;
            logger.Debug("LoginManager is ready");
            bus.DelayedPublish("model://login-manager/updated", true);
        }
	}

}
