/*
 * Runs the app's top-level flow. On wake it fixes the frame rate, hides the first HUD layer, opens
 * a transition and a tap-blocking transaction, and installs a LoaderState as the active state. It
 * then builds each workflow screen, one per frame. Exactly one IAppState is registered on the bus
 * at a time; LoaderState and RunningState set currentLayer and call GoToRunningState. Refresh
 * commands and app pause/resume go to the IWorkflowManager resolved from currentLayer. The Escape
 * key pops the navigation stack, or quits when nothing is left to pop.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;

using Fenremex.App;
using Fenremex.App.Login;
using Fenremex.App.User;
using Fenremex.App.NotificationMessage;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;
namespace Fenremex.TheApp {
	public class AppWorkflowManager : MonoBehaviourV2 {

		[Inject]
		private ILoginManager loginManager;

		[Inject] internal Core.Network.ScreenHUD screenHUD;
		[Inject] private NavigationStackV2 navStack;

		[Inject] private Lazy<RefreshManager> refreshManager;

		[Inject] private NotificationMessageManager notificationManager;

		public ScreenBuilder loginWorkflowBuilder;
		public ScreenBuilder parentWorkflowBuilder;
		public ScreenBuilder guestWorkflowBuilder;
		public ScreenBuilder studentWorkflowBuilder;
		public ScreenBuilder appUpdateBuilder;
		public ScreenBuilder notificationPopUpBuilder;

		public ScreenBuilder loadingSplashBuilder; // builder to preload the user while splash is running

		// animation things here
		public Animator starAnimator;

		/// <summary>
		/// Builder of the workflow on screen. It is null until LoaderState starts a workflow, and
		/// RunningState replaces it when a transition exit arrives.
		/// </summary>
		internal ScreenBuilder currentLayer;
        private IAppState currentState;
		/// <summary>
		/// Stays false until GoToRunningState, so pauses during loading never reach RefreshManager.
		/// </summary>
		private bool refreshEnabled;

		
		protected override void AfterAwake ()
		{
			// we make sure the app stays on 60 FPS
			Application.targetFrameRate = 60;

			screenHUD.SetIsFirstEnabled(false);
			// LoaderState ends this same transition key, as part of its list, when the loading
			// splash exits.
			screenHUD.BeginTransition("f758e82bacd06fad0fa42b7ae7325961"); // we need to hide capital star until the job is done

			// LoaderState.StartWorkflow ends this transaction with the same key, and only then
			// builds the loading splash.
			screenHUD.BeginTransaction("38d28855d0172e4b426e822e868eea75"); // block all taps
			LoaderState initialState = new LoaderState(this);
			// Resolve fills the state's [Inject] fields before the state is registered on the bus.
			this.graph.Resolve(initialState);
			
			GoToState(initialState);

			StartCoroutine(BuildWorkflows());
		}

		/// <summary>
		/// Each build waits for the end of a frame, spreading the work over several frames.
		/// Creating RefreshManager first also registers it on the bus, since its constructor does
		/// so.
		/// </summary>
		IEnumerator BuildWorkflows() {
			yield return new WaitForEndOfFrame();

			// we create instance of refreshManager
			refreshManager.Get();

			yield return new WaitForEndOfFrame();

			loginWorkflowBuilder.Build();

			yield return new WaitForEndOfFrame();

			guestWorkflowBuilder.Build();

			yield return new WaitForEndOfFrame();

			parentWorkflowBuilder.Build();

			yield return new WaitForEndOfFrame();
			
			studentWorkflowBuilder.Build();

			yield return new WaitForEndOfFrame();

			notificationPopUpBuilder.Build();
		}

		[Subscribe(Event="model://login-manager/updated")]
		public void WhenLoginManagerUpdated(bool updated) {
			logger.Debug("Login manager is ready. so starting the workflow");
		}

		[Subscribe(Event="cmd://the-app/refresh")]
		public void WhenRefreshRequired() {
			
			// we don't inject the current layer based manager because the object is only available at Inject-time
			if(currentLayer == null) return;
			// Resolved on every call because each workflow layer has its own workflow manager.
			var workFlowManager = currentLayer.Resolve<IWorkflowManager>(); // this does the trick
			workFlowManager.RefreshWorkflow();
		}

		#region STATE MACHINE
		
		/// <summary>
		/// LoaderState and RunningState subscribe to the same workflow-start events, so the old
		/// state must be unregistered or both would react.
		/// </summary>
		private void GoToState(IAppState state) {
            logger.Debug("GoToState {0}", state);
            
            if(currentState != null) {
                bus.UnRegister(currentState);
            }

            currentState = state;
            bus.Register(currentState);
        }

		/// <summary>
		/// LoaderState calls this on splash exit; it re-enables both HUD layers that AfterAwake
		/// left partly disabled.
		/// </summary>
		public void GoToRunningState () {
			screenHUD.SetIsFirstEnabled(true);
			screenHUD.SetIsSecondEnabled(true);
			RunningState runningState = new RunningState(this);
			this.graph.Resolve(runningState);
			GoToState(runningState);

			refreshEnabled = true;
		}
		#endregion

		#region app-life cycle management
		void OnApplicationPause(bool pause) {
			// currentLayer is only set once a workflow starts; before that there is no layer to tell.
			if(currentLayer == null) return;
			var workflowManager = currentLayer.Resolve<IWorkflowManager>();
			if (pause) {
				notificationManager.OnLoseFocus();
				
				workflowManager.OnAppPause();
			} else {
				notificationManager.OnGainFocus();
				workflowManager.OnAppResume();
			}

			// Notification and workflow managers get pause and resume even while loading; only the
			// refresh timer waits for the running state.
			if(!refreshEnabled) return;

			refreshManager.Get().OnApplicationPause(pause);
		}
		#endregion

		#region Update
		void Update() {
			UpdateImpl();
		}

		void UpdateImpl() {
			// The back key is ignored while a screen transition is playing.
			if(screenHUD.isInTransition) return;

			if(Input.GetKeyUp(KeyCode.Escape)) {
				// A stack with one entry or fewer means there is no screen to go back to, so the
				// app quits instead.
				if(navStack.Count > 1) {
					navStack.WhenBack();
				} else {
					logger.Info("you are supposed to quit");
					Application.Quit();
				}
			}
		}
		#endregion

	}
}
