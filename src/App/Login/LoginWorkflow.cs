/*
 * Drives the login screens through a swappable state object. The workflow resolves a state through
 * the injection graph, registers it on the bus in place of the previous one, and forwards user
 * changes and start requests to it. StartWorkflow picks the first screen from the locale, the
 * users for that locale and the current user. Back presses pop the navigation stack using each
 * screen's preferred exit trigger. RunningState turns login, guest, child and sidk commands into
 * login manager calls, HUD transactions and restarts of the workflow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Fenremex.Core;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.Network;

using Fenremex.Core.Virtua;

using Fenremex.App.Arcade;
using Fenremex.App.Character;
using Fenremex.App.UI;
using Fenremex.App.User;
using Fenremex.App.Mission;
using Fenremex.App.World;

using Fenremex.TheApp;

using JsonObject = SimpleJson.JsonObject;
using JsonArray = SimpleJson.JsonArray;

namespace Fenremex.App.Login {
    /// <summary>
    /// Holds the landing, user tiles, login, settings and sidk screens that both it and
    /// RunningState push. RunningState reads loginScreen and sidkClosedScreen through its manager
    /// reference.
    /// </summary>
    public class LoginWorkflow : MonoBehaviourV2, IWorkflowManager {
        public ScreenBuilder landingScreen;
        public ScreenBuilder userTilesScreen;

        public ScreenBuilder loginScreen;
        public ScreenBuilder settingsScreen;

        public ScreenBuilder sidkClosedScreen;
        public ScreenBuilder sidkClosedScreenStatic;

        private ScreenBuilder loginParent;
        private string loginParentReverseTrigger;

        [Inject]
        private IAnalytics analytics;
        [Inject]
        private ILoginManager loginManager;
        [Inject]
        private ILocaleManager localeManager;
        [Inject]
        private NavigationStackV2 navStack;
        [Inject]
        private ScreenHUD screenHUD;

        private BaseUser currentUser;

        /// <summary>
        /// Only one state is on the bus at a time. GoToState unregisters the old one first, so the
        /// old state's Subscribe handlers stop firing.
        /// </summary>
        private ILoginWorkflowState currentState;
        /// <summary>
        /// Created in AfterAwake with a null first argument. It is registered on the bus only while
        /// the workflow is active, between StartWorkflow and OnWorkflowComplete.
        /// </summary>
        private UserWorkflowTransitionDelegate transDelegate;

        /// <summary>
        /// Set by StartWorkflow and cleared by OnWorkflowComplete. RequestStartWorkflow and
        /// RunningState read it through IsActive.
        /// </summary>
        private bool iamActive;

        protected override void AfterAwake() {

            transDelegate = new UserWorkflowTransitionDelegate(null, navStack, screenHUD);

            LoaderState loader = new LoaderState(this);

            // Resolve fills the state's injected fields before GoToState registers it, so none of
            // its handlers run with those fields unset.
            graph.Resolve(loader);

            GoToState(loader);
        }

        private void GoToState(ILoginWorkflowState state) {
            logger.Debug("GoToState {0}", state);

            // On the first call from AfterAwake there is no state yet, so nothing is unregistered.
            if (currentState != null) {
                bus.UnRegister(currentState);
            }

            currentState = state;

            bus.Register(currentState);
        }

        public void GoToRunningState() {
            RunningState running = new RunningState(this);

            graph.Resolve(running);

            GoToState(running);
        }

        internal bool IsActive {
            get { return iamActive; }
        }

        /// <summary>
        /// When the workflow is already active, this restarts it directly. Otherwise it claims the
        /// navigation stack, with WhenBack as the back handler, and leaves the start to whatever
        /// handles the published command.
        /// </summary>
        internal void RequestStartWorkflow() {

            logger.Debug("RequestStartWorkflow: {0}", iamActive);

            if (iamActive) {
                StartWorkflow();
            } else {
                navStack.TakeOwnership(this, WhenBack);
                bus.Publish("cmd://the-app/login-workflow/start");
            }
        }

        public void StartWorkflow() {
            iamActive = true;

            bus.Register(transDelegate);

            // A first-time locale goes straight to the country picker, and every user check below
            // is skipped.
            if (localeManager.IsFirstTime) {
                analytics.LogEvent(new Dictionary<string, string> {
                    { "event_name", "app-first-launch" },
                    { "locale", localeManager.Locale.Name }
                });
                navStack.Push(settingsScreen).Build()
                        .SetTrigger("CountryPickerEnter");

                bus.Publish("cmd://settings/enter");
                navStack.DestroyExceptRoot();

                currentState.WorkflowStarted();
            } else {
                // The branches are checked in order. No users for the locale shows the landing
                // screen; users but none selected shows the tiles; a selected user who cannot play
                // gets the sidk screen. A selected user who can play matches no branch, so no
                // screen is pushed and WorkflowStarted is not called.
                List<BaseUser> users = loginManager.GetUsersByCurrentLocale();
                if (users.Count == 0) {
                    navStack.Push(landingScreen).Build()
                            .SetTrigger("LandingEnter");

                    navStack.DestroyExceptRoot();
                    currentState.WorkflowStarted();
                } else if (currentUser == null) {
                    navStack.Push(userTilesScreen).Build()
                            .SetAsLastSibling()
                            .SetTrigger("UserTilesEnter");
                    navStack.DestroyExceptRoot();
                    currentState.WorkflowStarted();
                } else if (!currentUser.can_play) {
                    currentState.ShowSidkScreen();
                    currentState.WorkflowStarted();
                }
            }
        }

        /// <summary>
        /// Reverses StartWorkflow. It drops the transition delegate from the bus, trims the stack
        /// and unloads the login, settings and tiles screens, then asks Unity to free assets that
        /// are no longer referenced.
        /// </summary>
        public void OnWorkflowComplete() {
            iamActive = false;

            bus.UnRegister(transDelegate);
            navStack.DestroyExceptRoot();

            loginScreen.Unload();
            settingsScreen.Unload();
            userTilesScreen.Unload();

            Resources.UnloadUnusedAssets();
        }

        public void RefreshWorkflow() { }
        public void OnAppPause() { }
        public void OnAppResume() { }

        [Subscribe("model://current/user")]
        public void WhenCurrentUserChanged(BaseUser user) {
            logger.Info("User changed: {0}", user);

            // currentUser is stored before the state is told, so a state that calls back into
            // RequestStartWorkflow already sees the new user. For example, a null user leads
            // StartWorkflow to the landing or tiles screen.
            currentUser = user;

            currentState.WhenCurrentUserChanged(user);

            // A null user clears the analytics user id.
            analytics.SetUserId(user == null ? null : user.id);
        }

        [Subscribe("cmd://settings/locale/changed")]
        public void WhenLocaleChanged(bool modified) {
            // Only a real change destroys the built login screens and resets the stack to the
            // landing screen alone. Either way, the country picker plays its exit under the
            // transition key that SettingsOnBackTransition also begins and ends.
            if (modified) {
                landingScreen.DestroyScreen();
                loginScreen.DestroyScreen();
                userTilesScreen.DestroyScreen();
                sidkClosedScreen.DestroyScreen();
                navStack.Clear()
                        .Push(landingScreen);
            }

            screenHUD.BeginTransition("77288939e9169c2e9687d9a456810644");

            settingsScreen.Build().SetTrigger("CountryPickerExit");
        }

        private void WhenBack() {
            // With one screen or fewer, back does nothing, so the root is never popped. The popped
            // screen plays WipeOutToRight unless it carries an IWorkflowScreen, which gets
            // WhenBack and names its own trigger; SettingsOnBackTransition, for example, returns
            // CountryPickerExit.
            if (navStack.Count > 1) {
                transDelegate.WhenBack();

                ScreenBuilder target = navStack.Pop(0);

                IWorkflowScreen builderReference = target.Resolve<IWorkflowScreen>();
                string defaultTransition = "WipeOutToRight";

                if (builderReference != null) {
                    defaultTransition = builderReference.GetPreferredTransition();
                    builderReference.WhenBack();
                }

                target.SetTrigger(defaultTransition);
            }
        }
    }

    /// <summary>
    /// State entered through GoToRunningState. Every Subscribe handler here is live only while this
    /// object is the registered state.
    /// </summary>
    public class RunningState : ILoginWorkflowState {
        [Inject]
        private NavigationStackV2 navStack;
        [Inject]
        private ScreenHUD screenHUD;
        [Inject]
        private ILoginManager loginManager;
        [Inject]
        private Bus bus;

        [Inject]
        private WelcomeManager welcomeManager;

        private LoginWorkflow manager;
        private SmartLogger logger = SmartLogger.GetLogger<RunningState>();

        /// <summary>
        /// This state's own copy of the user from WhenCurrentUserChanged, kept apart from the
        /// manager's field.
        /// </summary>
        private BaseUser currentUser;

        public RunningState(LoginWorkflow manager) {
            this.manager = manager;
        }

        public void WhenCurrentUserChanged(BaseUser user) {
            logger.Info("User changed: {0}", user);

            currentUser = user;
            // With no user, it fetches welcome content, restarts the workflow and then ends the
            // transition. A user who cannot play ends the login transaction begun by the handlers
            // below, then restarts so StartWorkflow shows the sidk screen. A playable user
            // triggers nothing here.
            if (user == null) {
                welcomeManager.GetContent();

                // no user selected
                manager.RequestStartWorkflow();

                screenHUD.EndTransition("0202a28ac3f3961cb826469551e22c61");
            } else if (!user.can_play) {
                screenHUD.EndTransaction("1d8c2722844c28c2b7222067e030f740");

                // sidk is closed
                manager.RequestStartWorkflow();
            }
        }

        public void ShowSidkScreen() {
            navStack.Push(manager.sidkClosedScreen).Build()
                    .SetTrigger("WipeInFromRight");
        }

        public void WorkflowStarted() {
            
        }

        /// <summary>
        /// Closing the sidk screen is answered with a logout command rather than a pop of the
        /// stack.
        /// </summary>
        [Subscribe("cmd://sidk-closed/close")]
        public void WhenSidkScreenClosed() {
            bus.Publish("cmd://user/logout");
        }

        [Subscribe("cmd://the-app/sidk/closed")]
        public void WhenSidkClosed() {
            // Marking the stored user unable to play makes the restart take StartWorkflow's sidk
            // branch when the manager holds this same user.
            currentUser.can_play = false;

            manager.RequestStartWorkflow();
        }

        [Subscribe("cmd://landing/user/login")]
        public void WhenLandingUserLogin() {
            navStack.Push(manager.loginScreen).Build()
                    .SetTrigger("WipeInFromRight");
        }

        [Subscribe("cmd://landing/guest/login")]
        public void WhenGuestLogin() {
            screenHUD.BeginTransaction("1d8c2722844c28c2b7222067e030f740");
            loginManager.LoginGuestUser();
        }

        [Subscribe("cmd://parent/account-overview/child/login")]
        public void WhenChildUserLogin(ChildUser user) {
            screenHUD.BeginTransaction("1d8c2722844c28c2b7222067e030f740");
            loginManager.LoginUser(user);
        }

        [Subscribe("cmd://user-tiles/user/login")]
        public void WhenUserLogin(BaseUser user) {
            if (!String.IsNullOrEmpty(user.http401_error_code)) {
                logger.Debug("User: {0}, Login Error: {1}: {2}", user.id, user.http401_error_code, user.http401_error_description);

                if (user.http401_error_code == "access_denied") {
                    bus.Publish("cmd://user-tiles/new-login");
                } else if(user.http401_error_code == "account_expired") {
                }
            } else {
                screenHUD.BeginTransaction("1d8c2722844c28c2b7222067e030f740");
                loginManager.LoginUser(user);
            }
        }

        [Subscribe("cmd://user/login")]
        public void WhenUsernamePasswordLogin() {
            screenHUD.BeginTransaction("1d8c2722844c28c2b7222067e030f740");
        }

        [Subscribe("cmd://user/login-error")]
        public void WhenUsernamePasswordLoginError() {
            screenHUD.EndTransaction("1d8c2722844c28c2b7222067e030f740");
        }

        [Subscribe("cmd://oauth2/refresh-token/expired-step-1")]
        public void WhenRefreshTokenExpired() {
            screenHUD.TerminateAll();
        }

        /// <summary>
        /// New welcome data restarts the login workflow only while it is on screen; a signed-in
        /// user in another workflow stays there.
        /// </summary>
        [Subscribe("model://current/welcome")]
        private void RequestStartWorkflow() {
            if (manager.IsActive) {
                manager.RequestStartWorkflow();
            }
        }
    }
}
