using Fenremex.App.UI;
using Fenremex.App.UpdateApp;
using Fenremex.Core;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using UnityEngine;

namespace Fenremex.App
{
    [Singleton]
    public class WelcomeManager
    {
        private Bus bus;
        private Babel babel;
        private WelcomeModel model;
        private SmartLogger logger = SmartLogger.GetLogger<WelcomeManager>();
        private IApiService apiService;
        private IImageDownloader imageCache;
        private IConfiguration config;
        private ScreenHUD screenHUD;
        public const string k_InformedLatestBuildNumber = "InformedLatestBuildNumber";
        private bool ready = false;

        [Inject]
        public WelcomeManager(
                Bus bus, Babel babel,
                [Inject("SafestUnauthenticated")]IApiService apiService,
                [Inject("AvatarCache")]IImageDownloader imageCache,
                IConfiguration config,
                ScreenHUD screenHUD)
        {
            this.bus = bus;
            this.babel = babel;
            this.apiService = apiService;
            this.imageCache = imageCache;
            this.screenHUD = screenHUD;
            this.config = config;
            
            bus.Register(this);
            // Content is requested as soon as the object is built and again on every locale
            // change.
            GetContent();
        }
        public bool iosTesting;
        public bool androidTesting;
        public string supportEmail
        {
            get { return model != null ? model.support_email : null; }
        }
        [Subscribe("model://current/locale")]
        public void WhenLocaleChanged(FenremexLocale locale)
        {
            GetContent();
        }

        public void GetContent()
        {
            apiService.GET(
                 "/init",
                 OnSuccess
            );
        }

        public void GetImage()
        {
            // This transaction id must match the one passed to EndTransaction in
            // OnImageDownloaded.
            screenHUD.BeginTransaction("356a192b7913b04c54574d18c28d46e6395428ab");
            string[] url = new[] { model.upsell_image_url };
            var batch = new Fenremex.Core.Network.Batch(url, OnImageDownloaded);
            imageCache.Download(batch);
        }

        private void OnSuccess(SimpleJson.JsonObject res)
        {
            // The model is replaced on every response, so supportEmail reads null until the first
            // response arrives.
            model = SimpleJson.SimpleJSON.DeserializeObject<WelcomeModel>(res);
            bus.Publish("model://current/welcome", model);
       
            CheckAppUpdate(model);
        }

        private void OnImageDownloaded()
        {
            model.upsell_image_url_sprite = imageCache.GetImage(model.upsell_image_url);
            bus.Publish("model://current/welcome-with-image", model);
            screenHUD.EndTransaction("356a192b7913b04c54574d18c28d46e6395428ab");
        }

        void CheckAppUpdateImpl(int latest_build, int min_allowed_build, string store_url)
        {

            var currentBuild = config.BuildNumber;

            // With no saved value the current build is used as the default, so only builds newer
            // than it get announced.
            var informedLatestBuild = PlayerPrefs.GetInt(k_InformedLatestBuildNumber, currentBuild);
     
            var appUpdateModel = new AppUpdateModel
            {
                need_force_update = false,
                store_url = store_url
            };

            logger.Debug("Current Build No: {0}, Min Build No: {1}, Target Build No: {2}", currentBuild, min_allowed_build, latest_build);
            
            if (currentBuild < min_allowed_build)
            {
               // The min build is recorded so that the check below only prompts again for a build
               // newer than it.
               if (informedLatestBuild < min_allowed_build) // when forcing update, we'll update the version as well.
                   PlayerPrefs.SetInt(k_InformedLatestBuildNumber, min_allowed_build);

                appUpdateModel.need_force_update = true;
                bus.Publish("cmd://the-app/update", appUpdateModel);
            }

            // This can publish a second time after a forced update, this time with
            // need_force_update still set to true on the same object.
            if (latest_build > informedLatestBuild)
            {
                PlayerPrefs.SetInt(k_InformedLatestBuildNumber, latest_build);
                bus.Publish("cmd://the-app/update", appUpdateModel);
            }
            
        }

        void CheckAppUpdate(WelcomeModel model)
        {
            var strAppStore = babel.GetText("unitab-appstore");
            var strPlayStore = babel.GetText("unitab-playstore");

            // Staging and debug builds never get update prompts.
            if (config.IsStaging) return;

            if (Debug.isDebugBuild) return;

#if UNITY_IPHONE
            CheckAppUpdateImpl(model.ios_latest_build, model.ios_min_allowed_build, strAppStore);
#else
            CheckAppUpdateImpl(model.android_latest_build, model.android_min_allowed_build, strPlayStore);
#endif
        }
    }
}
