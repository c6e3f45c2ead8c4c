/*
 * Singleton that remembers when the app last lost focus. On regaining focus it always fetches
 * welcome content, and publishes a refresh command if enough time has passed: 1 minute on staging,
 * 10 on live.
 */
using System;
namespace Fenremex.TheApp {
	using UnityEngine;
	using Fenremex.App;
	using Fenremex.Core.IOC;
	using Fenremex.Core.ZeroQ;
	using Fenremex.Core.Logging;
	
	[Singleton]
	public class RefreshManager {
		private const int LIVE_REFRESH_INTERVAL_IN_MINUTES = 10;
		private const int STAGING_REFRESH_INTERVAL_IN_MINUTES = 1;
		private readonly int REFRESH_INTERVAL_IN_MINUTES;

		Bus bus;
		WelcomeManager welcomeManager;
		DateTime lastInactive;

		[Inject]
		public RefreshManager(Bus bus, WelcomeManager welcomManager, IConfiguration config) {
			this.bus = bus;
			this.welcomeManager = welcomManager;
			// Now minus MaxValue is negative, so the focus check in the constructor never
			// publishes a refresh.
			lastInactive = DateTime.MaxValue;
			this.REFRESH_INTERVAL_IN_MINUTES = config.IsStaging ? STAGING_REFRESH_INTERVAL_IN_MINUTES : LIVE_REFRESH_INTERVAL_IN_MINUTES;
			bus.Register(this);
			OnApplicationPause(false);
		}
		static SmartLogger logger = SmartLogger.GetLogger<RefreshManager>();

		public void OnApplicationPause(bool pause) {
			if(!pause) {
				WhenGainFocus();
			} else {
				WhenLoseFocus();
			}
		}

		private void WhenLoseFocus() {
			bus.Publish("cmd://the-app/in-background");
			logger.Debug("Application lost focus");
			lastInactive = DateTime.Now;
		}

		private void WhenGainFocus() {
			logger.Debug("Application gained focus");
			welcomeManager.GetContent();

			// Losing focus and returning 11 minutes later on live gives 11 >= 10, so the refresh
			// is published; AppWorkflowManager forwards it to the current layer.
			if((DateTime.Now - lastInactive).TotalMinutes >= REFRESH_INTERVAL_IN_MINUTES) {
				bus.Publish("cmd://the-app/refresh");
			}
		}
	}
}
