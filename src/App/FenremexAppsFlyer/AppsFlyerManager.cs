/*
 * Configures the AppsFlyer SDK after awake. It turns debug mode on for staging, sets the key and
 * app id, then requests conversion data.
 */
using UnityEngine;
using Fenremex.Core;
using Fenremex.Core.IOC;

namespace Fenremex.App.FenremexAppsFlyer
{
	public class AppsFlyerManager : MonoBehaviourV2
	{
		[Inject]
		IConfiguration config;

		override protected void AfterAwake ()
		{
			base.AfterAwake ();
			AppsFlyer.setIsDebug (config.IsStaging ? true : false);
			AppsFlyer.setAppsFlyerKey ("YOUR_APPSFLYER_DEV_KEY");
			AppsFlyer.setAppID ("YOUR_APP_ID");
			// The three strings name the callback object and its success and error methods, so
			// they must match those names.
			AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks", "didReceiveConversionData", "didReceiveConversionDataWithError");
		}
	}
}
