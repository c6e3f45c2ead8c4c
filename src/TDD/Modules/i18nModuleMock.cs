/*
 * Serves fixed endpoints and client settings through ILocaleConfiguration and tracks the current
 * locale through ILocaleManager. On awake it registers in the graph, sets en_US and publishes it
 * on the locale model topic. ChangeLocale republishes on that topic only when something changed.
 * The public fields are the values the configuration getters return, so they can be set in the
 * inspector.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.i18n;

using UnityEngine;

namespace Fenremex.TDD.Modules
{
    [SingletonModule]
    public class i18nModuleMock : MonoBehaviourV2, ILocaleConfiguration, ILocaleManager
    {
        /// <summary>
        /// Makes the next ChangeLocale count as a change even when the locale is the same; that
        /// call clears it.
        /// </summary>
        public bool firstTime;
		public string PUSH_CHANEL = "nl";
		public string URL_LOGIN = "http://localhost:5000/m0ck/auth";
		public string URL_API = "http://localhost:5000/m0ck/api";
		public string URL_WSS = "ws://localhost:8085/v1/node";
		public string URL_TEST_DATA = "http://localhost:5000/m0ck/comp";
        public string USER_FILE_EXTENSION = "nl";
		public string CLIENT_ID = "unitab_v2@fenremex.mock";
		public string CLIENT_SECRET = "secret";

        FenremexLocale _locale;
        FenremexLocale ILocaleManager.Locale { get { return _locale; } }

        bool ILocaleManager.IsFirstTime { get { return firstTime; } }

        void ILocaleManager.ChangeLocale(FenremexLocale locale)
        {
            // Example: the current locale is en_US, firstTime is false and en_US is passed again,
            // so changed is false. Only the settings command goes out, carrying false, and the
            // model topic stays quiet. With firstTime true, the same call publishes on both
            // topics.
            bool changed = this._locale != locale || this.firstTime;

            this._locale = locale;
            this.firstTime = false;

            bus.Publish("cmd://settings/locale/changed", changed);
            if (changed)
                bus.Publish("model://current/locale", _locale);
        }

        string ILocaleConfiguration.URL_TEST_DATA
        {
            get
            {
                return URL_TEST_DATA;
            }
        }

        string ILocaleConfiguration.PUSH_CHANNEL
        {
            get
            {
                return PUSH_CHANEL;
            }
        }

        string ILocaleConfiguration.URL_LOGIN
        {
            get
            {
                return URL_LOGIN;
            }
        }

        string ILocaleConfiguration.URL_API
        {
            get
            {
                return URL_API;
            }
        }

        string ILocaleConfiguration.URL_WSS
        {
            get
            {
                return URL_WSS;
            }
        }

        string ILocaleConfiguration.USER_FILE_EXTENSION
        {
            get
            {
                return USER_FILE_EXTENSION;
            }
        }

        string ILocaleConfiguration.CLIENT_ID
        {
            get
            {
                return CLIENT_ID;
            }
        }

        string ILocaleConfiguration.CLIENT_SECRET
        {
            get
            {
                return CLIENT_SECRET;
            }
        }

        protected override void AfterAwake()
        {
            graph.RegisterModule(this);
            // The starting locale is set without touching firstTime.
            _locale = FenremexLocale.en_US;
            bus.Publish("model://current/locale", _locale);
        }

        [Singleton, Provides]
        public ILocaleManager provideILocaleManager()
        {
            return this;
        }

        [Provides, Singleton]
        public ILocaleConfiguration provideILocaleConfiguration()
        {
            return this;
        }
    }
}
