/*
 * Keeps the device's push registration in step with the current user by reacting to message-bus
 * topics. A user change clears the registered flag and asks the platform registration object to
 * register. The native side then publishes a token, which is posted once to the server along with
 * the platform name. Deregistration undoes this on both the device and the server. Notifications
 * published for storage are handed to PushNotificationLiteManager.
 */
using Fenremex.App.User;
using Fenremex.Core.Network;
using SimpleJson;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using UnityEngine;

namespace Fenremex.App.PushNotifications
{
	public class PushNotificationManager : MonoBehaviourV2
	{

		/// <summary>
		/// This is a named binding: the key selects which IApiService implementation gets injected.
		/// </summary>
		[Inject ("SafestOAuth2")]
		private IApiService apiService;

		[Inject] IUserManager userManager;
		[Inject] PushNotificationLiteManager pushLiteManager;



		IPushNotificationRegistration pushNotificationRegistration;
		

		BaseUser currentUser;

		/// <summary>
		/// Stops the same registration from being posted twice; a user change or a deregistration
		/// clears it.
		/// </summary>
		bool registeredPushNotifications = false;

		/// <summary>
		/// For use in the server
		/// </summary>
		string platform = "editor";

		public PushNotificationManager ()
		{
			
		}
		
	
		
		protected override void AfterAwake ()
		{
			base.AfterAwake ();
			//set platform
			pushNotificationRegistration = new AndroidPushNotificationRegistration();			
			// pushNotificationRegistration is created only here, so the handlers that use it
			// depend on AfterAwake having run first.
			platform = "android";
			
		}


		#region events

		[Subscribe("model://current/user")]
		public void WhenUserChanged(BaseUser user) {
			currentUser = user;
		}
		
		[Subscribe("model://current/user/changed")]
		public void RegisterPushNotifications (BaseUser user) {
			registeredPushNotifications = false; //must register again with new user
			pushNotificationRegistration.RegisterByPlatform(null);
		}
		

		/// <summary>
		/// Unregisters this push notifications.
		/// </summary>
		public void UnregisterPushNotifications () {
			
			//do the actual deregister
			pushNotificationRegistration.DeregisterByPlatform();
			//mark it...
			registeredPushNotifications = false;

			//notify the server
			WWWForm data = new WWWForm();	
			data.AddField("platform", platform);
			apiService.POST("/v1/push/deregister", data, (JsonObject res) => {
				logger.Debug("-------- OnApiResponse {0}", res);
			}, (int resCode, JsonObject resObj) => {
				logger.Debug("----------- OnApiError {0}:{1}", resCode, resObj);	
			});
		}

        [Subscribe("cmd://push-notifications/registered")]
        public void OnRegisterRemoteNotifications(string token) {
			// A token that arrives with no current user is dropped without setting the flag, so a
			// later token can still register.
			if (currentUser == null) {
				logger.Warning("Late push register response from native side. ignore it.");
				return;
			}

			if (registeredPushNotifications) {
				logger.Debug("Already registered for push notifications.");
				return;
			}
			
			// Set before the request is sent, so a second token that arrives before the response
			// is also ignored.
			registeredPushNotifications = true;
			
			logger.Debug ("OnRegisterRemoteNotifications. Token: {0}", token);
			

			//notify the server
			WWWForm data = new WWWForm();			
			data.AddField("device_token", token);
			data.AddField("platform", platform);
			apiService.POST ("/v1/push/register", data, (JsonObject res) => {
				logger.Debug("-------- OnApiResponse {0}", res);
 			}, null);
		
		}

		[Subscribe("cmd://push-notifications/write-to-database")]
		public void OnWriteToLocalDB(PushNotificationLite pushLite) {
			pushLiteManager.Add(pushLite);
		}
		#endregion
	}
}
