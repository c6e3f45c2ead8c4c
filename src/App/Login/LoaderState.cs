using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;

using Fenremex.App.User;

namespace Fenremex.App.Login {
    /// <summary>
    /// The login workflow's first state, current while the app loads. Once the login manager is
    /// ready, having restored the stored user or not, it decides whether the login workflow has
    /// to start. The workflow moves on to RunningState once its first screen is up, or at once
    /// when a signed-in user who can play is handled by another workflow.
    /// </summary>
    public class LoaderState : ILoginWorkflowState {
        [Inject]
        private NavigationStackV2 navStack;
        [Inject]
        private IUserManager userManager;

        private LoginWorkflow manager;
        private SmartLogger logger = SmartLogger.GetLogger<LoaderState>();

        public LoaderState(LoginWorkflow manager) {
            this.manager = manager;
        }

        public void WhenCurrentUserChanged(BaseUser user) {
            // While loading this is the stored user logged in by token, or null when its token
            // was refused; the login manager announces it is ready right after.
            logger.Info("User changed while loading: {0}", user);
        }

        public void ShowSidkScreen() {
            // Shown while the loading splash still covers the screen, so the static screen is
            // pushed without a wipe animation.
            navStack.Push(manager.sidkClosedScreenStatic).Build();
        }

        public void WorkflowStarted() {
            manager.GoToRunningState();
        }

        [Subscribe("model://login-manager/updated")]
        public void WhenLoginManagerReady(bool updated) {
            // Read from the user manager rather than from WhenCurrentUserChanged: the ready
            // message can be handed to this state as soon as it registers, before the workflow
            // has passed on the current user. The login manager stores the logged-in user before
            // it announces it is ready, and clears it when the stored token is refused.
            BaseUser user = userManager.LoggedinUser;
            logger.Debug("Login manager ready, user: {0}", user);

            // With no user the landing page or the user tiles are needed, and a user who cannot
            // play needs the closed-account screen: both come from the login workflow, which calls
            // WorkflowStarted when it has started.
            if (user == null || !user.can_play) {
                manager.RequestStartWorkflow();
            } else {
                // The student or parent workflow has already asked to start for this user.
                manager.GoToRunningState();
            }
        }
    }
}
