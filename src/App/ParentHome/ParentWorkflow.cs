/*
 * Drives screen navigation for a parent user on the shared navigation stack. When the current user
 * becomes a parent with at least one child, it takes ownership of the stack and publishes a
 * delayed start command. StartWorkflow registers a transition delegate on the bus and pushes the
 * home screen. Bus commands then push further screens with wipe-in triggers, some inside a HUD
 * transaction that wraps a manager call. WhenBack pops with the popped screen's preferred
 * transition, and OnWorkflowComplete unregisters the delegate, clears the stack down to its root
 * and unloads every screen builder.
 */
using Fenremex.Core.IOC.Builder;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.TheApp;
using Fenremex.App.ParentHome.Models;
using Fenremex.App.ParentHome.Reporting.Managers;
using Fenremex.Core.Network;
using Fenremex.App.SplashBattle;
using Fenremex.App.IAP;
using Fenremex.App.NotificationMessage;
using Fenremex.App.User;

namespace Fenremex.App.ParentHome
{
    public class ParentWorkflow : MonoBehaviourV2, IWorkflowManager
    {
        [Inject] private NavigationStackV2 navStack;
        [Inject] private ScreenHUD screenHUD;
        private UserWorkflowTransitionDelegate transDelegate;

        [Inject] private ChildReportManager childReportManager;
        [Inject] private Lazy<OpponentsManager> opponentsManager;
        [Inject] private Lazy<IExternalShopManager> externalShopManager;
        [Inject] private Lazy<IChildAccountManager> childAccountManager;
        [Inject] private Lazy<NotificationMessageManager> notificationMessageManager;

        public ScreenBuilder parentHomeScreen;
        public ScreenBuilder splashBattleHomeScreen;
        public ScreenBuilder childReportScreen;
        public ScreenBuilder accountOverviewScreen;
        public ScreenBuilder renewChildSubscriptionScreen;

        public ScreenBuilder splashBattleGameScreen;
        public ScreenBuilder splashBattleResultScreen;
        public ScreenBuilder accountOverviewStaticScreen;

        private ParentUser currentUser;
        private bool iamActive = false;

        protected override void AfterAwake()
        {
            // Only the splash battle game and result screens are handed to the delegate, so these
            // two are destroyed once they slide out, while the other screens are only deactivated.
            transDelegate = new UserWorkflowTransitionDelegate(
                  new ScreenBuilder[]
                  {
                      splashBattleGameScreen,
                      splashBattleResultScreen
                  },
                  navStack,
                  screenHUD
            );
        }

        [Subscribe("model://current/user/changed")]
        public void WhenCurrentUserChanged(BaseUser baseUser)
        {
            // Cleared before any check, so a switch to a non-parent user, or to a parent with zero
            // children, leaves the splash battle handlers inert and the stack ownership untouched.
            iamActive = false;
            currentUser = baseUser as ParentUser;
            if (currentUser == null) { return; }
            if (currentUser.children.Count == 0) { return; }
            iamActive = true;
            // WhenBack becomes the stack's back handler for as long as this workflow owns the
            // stack.
            navStack.TakeOwnership(this, WhenBack);
            bus.DelayedPublish("cmd://the-app/parent-workflow/start");
        }

        public void StartWorkflow()
        {
            logger.Debug("StartWorkflow");
            ScreenBuilder home = parentHomeScreen;

            bus.Register(transDelegate);
            navStack.Push(home).Build();
        }

        public void OnWorkflowComplete()
        {
            ScreenBuilder home = parentHomeScreen;
            ScreenBuilder game = splashBattleGameScreen;
            ScreenBuilder result = splashBattleResultScreen;

            bus.UnRegister(transDelegate);
            // The stack is reduced to its root before the builders are unloaded.
            navStack.DestroyExceptRoot();

            home.Unload();
            splashBattleHomeScreen.Unload();
            childReportScreen.Unload();
            accountOverviewScreen.Unload();
            renewChildSubscriptionScreen.Unload();

            game.Unload();
            result.Unload();
            accountOverviewStaticScreen.Unload();
        }

        public void RefreshWorkflow()
        {
            // A refresh here only fetches the opponents list again.
            opponentsManager.Get().GetOpponents();
        }

        public void OnAppPause()
        {
            logger.Debug("OnAppPause");
        }

        public void OnAppResume()
        {
            logger.Debug("OnAppResume");
            notificationMessageManager.Get().TapCommand();
        }

        //App/Workflow/Publics
        public void WhenBack()
        {
            // With only the root entry left, back does nothing, so the home screen is never
            // popped.
            if (navStack.Count > 1)
            {
                // Must run before Pop, because the delegate records the current top as the exit
                // screen and reactivates the screen at Peek(-1) while the stack is still
                // unchanged.
                transDelegate.WhenBack();
                ScreenBuilder popping = navStack.Pop(0);
                IWorkflowScreen comp = popping.Resolve<IWorkflowScreen>();
                // Used only when the popped screen has no IWorkflowScreen component; otherwise the
                // screen picks the transition and also gets its own WhenBack call.
                var trans = "WipeOutToRight";
                if (comp != null)
                {
                    trans = comp.GetPreferredTransition();
                    comp.WhenBack();
                }
                popping.SetTrigger(trans);
            }
        }

        [Subscribe("cmd://parent/account-overview")]
        public void WhenAccountOverview()
        {
            navStack.Push(accountOverviewScreen).Build().SetTrigger("WipeInFromRight");
        }

        [Subscribe("cmd://parent-home/child-report/request/parent-to-child-transition")]
        public void WhenChildReport(ParentHomeChildModel model)
        {
            // Begin and end share one key; the push runs in the EndTransaction callback, not
            // directly after the report request.
            screenHUD.BeginTransaction("959l64cdxe73f54161z87da7a4e50959");
            childReportManager.GetChildReport(model);
            screenHUD.EndTransaction(() =>
            {
                navStack.Push(childReportScreen).Build().SetTrigger("WipeInFromRight");
            }, "959l64cdxe73f54161z87da7a4e50959");
        }

        [Subscribe("cmd://parent-home/splashbattle-button/click")]
        public void WhenSplashBattle()
        {
            screenHUD.BeginTransaction("a1486754c511a0dd96487e99c9f05812");
            // Only resolves the lazy manager, unlike RefreshWorkflow, which also calls
            // GetOpponents.
            opponentsManager.Get();
            screenHUD.EndTransaction(() =>
            {
                navStack.Push(splashBattleHomeScreen).Build().SetTrigger("WipeInFromRight");
            }, "a1486754c511a0dd96487e99c9f05812");
        }

        [Subscribe("cmd://parent/account-overview/child/renew")]
        public void WhenRenewChild()
        {
            screenHUD.BeginTransaction("7eb52430ae8dc3927f8108180580fd03d816b647");
            externalShopManager.Get().GetShopProducts();
            // Relies on currentUser having been set to a parent by WhenCurrentUserChanged.
            childAccountManager.Get().SetParentId(currentUser.id);
            screenHUD.EndTransaction(() =>
            {
                navStack.Push(renewChildSubscriptionScreen).Build().SetTrigger("WipeInFromBottom");
            }, "7eb52430ae8dc3927f8108180580fd03d816b647");
        }

        [Subscribe("cmd://splash-battle/start")]
        public void WhenSplashBattleStarts()
        {
            // StudentWorkflow subscribes to the same command, so only the workflow whose user type
            // matched in WhenCurrentUserChanged pushes the screen.
            if (!iamActive) { return; }
            navStack.Push(splashBattleGameScreen).Build().SetTrigger("WipeInFromBottom");
        }

        [Subscribe("cmd://splash-battle/result")]
        public void WhenSplashBattleResultsAvailable()
        {
            if (!iamActive) { return; }
            navStack.Push(splashBattleResultScreen).Build().SetTrigger("WipeInFromRight");
        }
    }

}
