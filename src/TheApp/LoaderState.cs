using Fenremex.App;
using Fenremex.App.ParentHome;
using Fenremex.App.Mission;

using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.TheApp;
using UnityEngine;
using Fenremex.App.NotificationMessage;

namespace Fenremex.TheApp {

	/// <summary>
	/// The state before the splash ends: starting a workflow only records the target layer and
	/// shows the splash, and the workflow itself starts when the splash exits.
	/// </summary>
	public class LoaderState : IAppState {
		private AppWorkflowManager manager;
		private System.Action workflowToStart;
		private bool didYouMiss;
		private App.UpdateApp.AppUpdateModel appUpdateModel;

		[Inject] private Lazy<ParentHomeManager> parentHomeManager;
		[Inject] private Lazy<ContentNavigationManager> contentManager;
		[Inject] private NotificationMessageManager notificationMessageManager;

		[Inject] private ScreenHUD screenHUD;

		public LoaderState(AppWorkflowManager manager) {
			this.manager = manager;
			// Stays true unless almost-exit arrives, so exit knows whether it still has to start
			// the workflow.
			this.didYouMiss = true;
		}

		#region workfow entry point
		
		[Subscribe(Event="cmd://the-app/iap-workflow/start")]
		public void StartIAPWorkflow () {
			StartWorkflow(manager.guestWorkflowBuilder);
		}

		[Subscribe(Event="cmd://the-app/parent-workflow/start")]
		public void StartParentWorkflow() {
			parentHomeManager.Get();
			StartWorkflow(manager.parentWorkflowBuilder);
		}

		[Subscribe(Event="cmd://the-app/login-workflow/start")]
		public void StartLoginWorkflow() {
			StartWorkflow(manager.loginWorkflowBuilder);
		}

		[Subscribe(Event="cmd://the-app/student-workflow/start")]
		public void StartStudentWorkflow() {
			contentManager.Get();
			StartWorkflow(manager.studentWorkflowBuilder);
		}
		#endregion

		private void StartWorkflow(ScreenBuilder screenBuilder) {
			
			// Sets the layer before the splash is built, because StartWorkflowImpl later resolves
			// its workflow manager from this layer.
			manager.currentLayer = screenBuilder;
			manager.screenHUD.EndTransaction(() => {
				manager.loadingSplashBuilder.Build();
			}, "38d28855d0172e4b426e822e868eea75");
		}

		[Subscribe(Event="cmd://loading-splash/almost-exit")]
		public void WhenLoadingSplashAlmostExit() {
			// the splash doordrop is almost done and will issue a non-cancellable STOP command pretty soon

			// we might have started the workflow at almost-exit, 
			didYouMiss = false;
			StartWorkflowImpl();
		}

		[Subscribe(Event="cmd://loading-splash/exit")]
		public void WhenLoadingSplashExit() {
			// this event is too late, when workflow has started it has already 
			// respond to anim:/../exit/ event and therefore we don't get to fire the 
			// start workflow command
			if(didYouMiss) {
				// we didn't start workflow because the doordrop splash has published its exit event
				StartWorkflowImpl();
			}
			
			// Ends both the star-hiding transition begun in AppWorkflowManager and a second one,
			// given in one comma-separated string.
			screenHUD.EndTransition("f758e82bacd06fad0fa42b7ae7325961,0202a28ac3f3961cb826469551e22c61");

			// unload all unused assets to free up memory
			manager.loadingSplashBuilder.Unload();
			Resources.UnloadUnusedAssets();

			// Switches the state, which unregisters this object, so later workflow commands go to
			// RunningState instead.
			manager.GoToRunningState();
		}

		[Subscribe(Event="cmd://the-app/update")]
		public void WhenAppUpdate(App.UpdateApp.AppUpdateModel appUpdateModel) {
			// Held back until the workflow starts, so the update screen opens on top of the first
			// workflow.
			this.appUpdateModel = appUpdateModel;
		}

		private void StartWorkflowImpl() {
			notificationMessageManager.PrepareToProcess();
			manager.currentLayer.Resolve<IWorkflowManager>().StartWorkflow();
			manager.currentLayer.Resolve<IWorkflowManager>().OnAppResume();
			// Cleared after use so the update screen opens only once.
			if(appUpdateModel != null) {
				manager.appUpdateBuilder.Build().Resolve<App.UpdateApp.UpdateAppScreen>().ApplyModel(appUpdateModel);
				appUpdateModel = null;
			}
		}

		[Subscribe(Event="cmd://update-screen/skip-update")]
		public void OnClickSkipUpdate() {
			manager.appUpdateBuilder.DestroyScreen();
		}
	}
}
