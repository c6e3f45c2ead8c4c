using Fenremex.App;

using Fenremex.App.ParentHome;
using Fenremex.App.Mission;

using Fenremex.Core;
using Fenremex.Core.Network;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;
using Fenremex.App.UpdateApp;

namespace Fenremex.TheApp {

    public class RunningState : IAppState {
        SmartLogger logger;
        private AppWorkflowManager manager;
        private System.Action workflowToStart;
        /// <summary>
        /// Holds the incoming builder from DoTransition until the exit event, when it becomes
        /// currentLayer.
        /// </summary>
        private Core.IOC.Builder.ScreenBuilder nextLayer;

        [Inject] private NavigationStackV2 navStack;

        [Inject] private Lazy<ParentHomeManager> parentHomeManager;
        [Inject] private Lazy<ContentNavigationManager> contentManager;

        [Inject] private ScreenHUD screenHUD;
        
        public RunningState(AppWorkflowManager manager) {
            this.manager = manager;

            logger = SmartLogger.GetLogger<RunningState>();
        }

        #region workflow entry points
        
        [Subscribe(Event="cmd://the-app/iap-workflow/start")]
        public void StartIAPWorkflow() {
            
            screenHUD.BeginTransition("83b6e19079eaf1a271e9042f776c0dd1");
            screenHUD.EndTransaction(() => {
                DoTransition(manager.guestWorkflowBuilder);
            }, "1d8c2722844c28c2b7222067e030f740");
        }

        [Subscribe(Event="cmd://the-app/parent-workflow/start")]
        public void StartParentWorkflow() {
            parentHomeManager.Get();
            
            screenHUD.BeginTransition("83b6e19079eaf1a271e9042f776c0dd1");
            screenHUD.EndTransaction(() => {
                DoTransition(manager.parentWorkflowBuilder);
            }, "1d8c2722844c28c2b7222067e030f740");
        }

        [Subscribe(Event="cmd://the-app/login-workflow/start")]
        public void StartLoginWorkflow() {
            screenHUD.BeginTransition("83b6e19079eaf1a271e9042f776c0dd1");
            // Login goes straight to DoTransition without waiting for a transaction to end.
            DoTransition(manager.loginWorkflowBuilder);
        }

        [Subscribe(Event="cmd://the-app/student-workflow/start")]
        public void StartStudentWorkflow(App.User.ChildUser user) {
            contentManager.Get();
            
            screenHUD.BeginTransition("83b6e19079eaf1a271e9042f776c0dd1");
            screenHUD.EndTransaction(() => {
                logger.Debug("End transaction is called");
                DoTransition(manager.studentWorkflowBuilder);
            }, "1d8c2722844c28c2b7222067e030f740");
        }
        
        /// <summary>
        /// The old layer is moved behind the new one before OnWorkflowComplete, and only then does
        /// currentLayer switch.
        /// </summary>
        [Subscribe(Event="anim://the-app/workflow/exit")]
        public void DoTransitionExit() {
            
            // we move old layer behind the new layer and then tell it that the game is over
            manager.currentLayer.SetAsFirstSibling();
            logger.Debug("DoTransitionExit: old workflow complete '{0}'", manager.currentLayer.GameObjectName);
            manager.currentLayer.Resolve<IWorkflowManager>().OnWorkflowComplete();
            
            // we then switch to the new layer and move old workflow to the background
            manager.currentLayer = nextLayer;
            
            // Closes the transition key opened by each of the start methods.
            screenHUD.EndTransition("83b6e19079eaf1a271e9042f776c0dd1");
            
        }
        #endregion

        #region app updates
        [Core.ZeroQ.Subscribe(Event="cmd://the-app/update")]
        public void WhenAppUpdate(AppUpdateModel appUpdateModel) {
            manager.appUpdateBuilder.Build().Resolve<UpdateAppScreen>().ApplyModel(appUpdateModel);
        }

        [Core.ZeroQ.Subscribe(Event="cmd://update-screen/skip-update")]
        public void OnClickSkipUpdate() {
            manager.appUpdateBuilder.DestroyScreen();
        }
        #endregion

        private void DoTransition(Core.IOC.Builder.ScreenBuilder nextLayer) {
            
            logger.Debug("DoTransition: nextLayer '{0}'", nextLayer.GameObjectName);
            this.nextLayer = nextLayer;
            // As first sibling the new layer draws behind the current one, so the wipe-out reveals
            // it.
            nextLayer.SetAsFirstSibling();
            nextLayer.Resolve<IWorkflowManager>().StartWorkflow();
            nextLayer.Resolve<IWorkflowManager>().OnAppResume();
            
            // currentLayer still points at the old layer here; the swap waits for the exit event.
            manager.currentLayer.SetTrigger("WipeOutToTop");
            manager.starAnimator.SetTrigger("Disappear");
        }
    }
}
