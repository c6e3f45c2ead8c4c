/*
 * Registers itself in the object graph and provides mock or real services for the HUD, audio
 * clips, user manager and login manager. On awake it clears the stored users by passing an empty
 * test model. ResetUser later swaps in a test user built from a given model. The locale heard on
 * the bus is kept and handed to the user manager on each reset, once that manager has been
 * provided.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;

using Fenremex.App.User;

using System;

namespace Fenremex.TDD.Modules
{
    [SingletonModule]
    public class UserModuleMock : MonoBehaviourV2, IUserModuleMock
    {
        /// <summary>
        /// Set only when provideUserManager runs; until then ResetUser skips the locale hand-off.
        /// </summary>
        UserManager userManager;
        UserLiteManager userLiteManager;
        Fenremex.Core.i18n.FenremexLocale locale;

        protected override void AfterAwake()
        {
            graph.RegisterModule(this);

            // Every field of a new model is null, so ResetUser here only deletes the stored users.
            TestUserModel model = new TestUserModel();

            ResetUser(model);
        }

        [Provides, Singleton]
        public Fenremex.Core.Network.IScreenHUD_UI provideScreenHUD(IScreenHUDMock mock)
        {
            return mock;
        }

        [Provides, Singleton]
        public Fenremex.Core.Audio.IAudioclipRepository provideAudioclipRepository()
        {
            return new IAudioclipRepositoryMock();
        }

        [Provides, Singleton]
        public IUserManager provideUserManager(UserManager manager)
        {
            userManager = manager;
            return userManager;
        }

        [Singleton, Provides]
        public Fenremex.App.Login.ILoginManager provideLoginManager(Fenremex.App.Login.LoginManager manager)
        {
            return manager;
        }

        [Singleton, Provides]
        public IUserModuleMock provideIUserModuleMock()
        {
            return this;
        }

        [Subscribe("model://current/locale")]
        public void OnLocaleChanged(Fenremex.Core.i18n.FenremexLocale locale)
        {
            this.locale = locale;
        }

        public void ResetUser(TestUserModel model)
        {
            userLiteManager = graph.Get<UserLiteManager>();
            userLiteManager.DeleteAll();

            // A user is stored only when both token and id are present. Otherwise the user list
            // stays empty and the saved current user id is left as it was. A missing refresh token
            // falls back to a fixed test value.
            if (!String.IsNullOrEmpty(model.access_token) && !String.IsNullOrEmpty(model.user_id))
            {
                string refreshToken = !String.IsNullOrEmpty(model.refresh_token) ? model.refresh_token : "test_refresh_token";
                OAuth2Token test_token = new OAuth2Token(model.access_token, refreshToken, 30000);

                UserLite user = new UserLite(){
                    user_id = model.user_id,
                    user_type = model.user_type,
                    country_id = "en-US",
                    access_token = test_token.access_token,
                    refresh_token = test_token.refresh_token,
                    expires_at_datetime = test_token.expires_at
                };

                userLiteManager.Add(user);

                UnityEngine.PlayerPrefs.SetString("current_user_id", model.user_id);
            }

            if (userManager != null)
            {
                userManager.OnCurrentLocale(locale);
            }
        }
    }
}
