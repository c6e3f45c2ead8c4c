/*
 * Finishes screen transitions for a user workflow and drives navigation for a child user.
 * UserWorkflowTransitionDelegate reacts to animation exit events. After a wipe-in it hides the
 * screen beneath the new top; after a wipe-out it hides the screen recorded by WhenBack and
 * destroys it if it is in its own list. StudentWorkflow takes ownership of the stack when a
 * ChildUser becomes current, registers the delegate when it starts, and turns bus commands into
 * pushes with transitions, often inside HUD transactions. The mission player and live battle
 * screens are pushed without a trigger, and their wipe-in plays once a later ready signal arrives
 * while the isFirstMission flag is set.
 */
using System.Linq;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.TheApp;
using Fenremex.App.GoodieShop;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Mission;
using Fenremex.App.User;
using Fenremex.App.LiveBattle;
using Fenremex.App.SplashBattle;
using Fenremex.App.ProfileChild;
using Fenremex.Core.Network;
using Fenremex.App.NotificationMessage;


namespace Fenremex.App
{
    /// <summary>
    /// Both workflows use this class. The exitScreen field carries state from WhenBack to the later
    /// wipe-out exit event, so WhenBack must come before the pop.
    /// </summary>
    public class UserWorkflowTransitionDelegate
    {
        /// <summary>
        /// Screens in this array are destroyed after being popped; others are only deactivated. A
        /// null array is allowed and means nothing is destroyed.
        /// </summary>
        private ScreenBuilder[] screens;
        private NavigationStackV2 navStack;
        private ScreenHUD screenHUD;
        /// <summary>
        /// Set by WhenBack and cleared once handled; while it is null, a wipe-out exit only ends
        /// the HUD transition.
        /// </summary>
        private ScreenBuilder exitScreen;
        public UserWorkflowTransitionDelegate(ScreenBuilder[] screens, NavigationStackV2 navStack, ScreenHUD screenHUD)
        {
            this.screenHUD = screenHUD;
            this.screens = screens;
            this.navStack = navStack;
        }

        public void WhenBack()
        {
            // Read before the caller pops, while index 0 is still the screen that is leaving.
            exitScreen = navStack.Peek(0);
            ScreenBuilder next = navStack.Peek(-1);
            // The screen underneath is activated before the out animation runs.
            next.SetScreenActive(true);
        }

        /// <summary>
        /// The four wipe-in exits go to DeactivateScreenAfterPush and the four wipe-out exits go to
        /// DeactivateScreenBeingPopped; a transition with any other name reaches neither.
        /// </summary>
        [Subscribe("anim://WipeInFromRight/exit")]
        public void When_WipeInFromRight_Exit()
        {
            DeactivateScreenAfterPush();
        }

        [Subscribe("anim://WipeInFromBottom/exit")]
        public void When_WipeInFromBottom_Exit()
        {
            DeactivateScreenAfterPush();
        }

        [Subscribe("anim://WipeInFromTop/exit")]
        public void When_WipeInFromTop_Exit()
        {
            DeactivateScreenAfterPush();
        }

        [Subscribe("anim://WipeInFromLeft/exit")]
        public void When_WipeInFromLeft_Exit()
        {
            DeactivateScreenAfterPush();
        }

        [Subscribe("anim://WipeOutToRight/exit")]
        public void When_WipeOutToRight_Exit()
        {
            DeactivateScreenBeingPopped();
        }

        [Subscribe("anim://WipeOutToBottom/exit")]
        public void When_WipeOutToBottom_Exit()
        {
            DeactivateScreenBeingPopped();
        }

        [Subscribe("anim://WipeOutToTop/exit")]
        public void When_WipeOutToTop_Exit()
        {
            DeactivateScreenBeingPopped();
        }


        [Subscribe("anim://WipeOutToLeft/exit")]
        public void When_WipeOutToLeft_Exit()
        {
            DeactivateScreenBeingPopped();
        }


        private void DeactivateScreenAfterPush()
        {
            screenHUD.EndTransition("0202a28ac3f3961cb826469551e22c61");
            // After a push, Peek(-1) is the previously shown screen, which is hidden once the new
            // screen has fully wiped in.
            navStack.Peek(-1).SetScreenActive(false);
        }

        /// <summary>
        /// Public so StudentWorkflow can finish a pop straight away without waiting for the
        /// animation event.
        /// </summary>
        public void DeactivateScreenBeingPopped()
        {
            screenHUD.EndTransition("988745c0835a673ab968cc82b2b8f246");
            if (exitScreen != null)
            {
                exitScreen.SetScreenActive(false);
                // Example: popping missionPlayer deactivates and destroys it, while popping
                // profileScreen only deactivates it.
                if (screens!=null && screens.Contains(exitScreen))
                {
                    exitScreen.DestroyScreen();
                }
                // Cleared so a second wipe-out exit event does not act on the same screen again.
                exitScreen = null;
            }
        }
    }

    public class StudentWorkflow : MonoBehaviourV2, IWorkflowManager
    {
        [Inject] private Lazy<OpponentsManager> opponentsManager;
        [Inject] private Lazy<RoomsListManager> roomsManager;
        [Inject] private Lazy<RoomManager>  roomScreenManager;
        [Inject] private Lazy<ShopManager> goodieShopManager;
        [Inject] private Lazy<AvatarChangeManager> avatarChangeManager;
        [Inject] private Lazy<GradeSelectionManager> gradeSelectionManager;
        [Inject] private Lazy<NotificationMessageManager> notificationMessageManager;
        [Inject] private NavigationStackV2 navStack;
        [Inject] private ScreenHUD screenHUD;

        private UserWorkflowTransitionDelegate transDelegate;

        public ScreenBuilder studentHomeScreen;
        public ScreenBuilder profileScreen;
        public ScreenBuilder debugScreen;

        public ScreenBuilder splashBattleStatusScreen;
        public ScreenBuilder trainerCategoryList;
        public ScreenBuilder missionTrainerList;
        public ScreenBuilder missionItemList;
        public ScreenBuilder missionStartScreen;
        public ScreenBuilder missionLockedScreen;
        public ScreenBuilder missionPlayer;
        public ScreenBuilder splashBattleScreen;
        public ScreenBuilder splashBattleResultScreen;

        public ScreenBuilder roomsListScreen;
        public ScreenBuilder liveBattleScreen;
        public ScreenBuilder goodieShopScreen;
        public ScreenBuilder avatarChangeScreen;

        private ChildUser currentUser;
        private bool isFirstMission;
        /// <summary>
        /// Set when the mission player or live battle screen is pushed without a trigger; the
        /// matching ready handler plays the wipe-in once and then clears it.
        /// </summary>
        private bool iamActive = false;

        protected override void AfterAwake()
        {
            // Mission, splash battle and live battle screens are destroyed when popped; menu-type
            // screens are only hidden.
            transDelegate = new UserWorkflowTransitionDelegate(
                  new ScreenBuilder[]
                  {
                      missionPlayer,
                      splashBattleScreen,
                      splashBattleResultScreen,
                      liveBattleScreen
                  },
                  navStack,
                  screenHUD
            );
        }

        public void WhenBack()
        {
            if (navStack.Count > 1)
            {
                // Same order rule as the parent workflow: the delegate must record the top before
                // Pop removes it.
                transDelegate.WhenBack();
                ScreenBuilder popping = navStack.Pop(0);
                IWorkflowScreen comp = popping.Resolve<IWorkflowScreen>();
                var trans = "WipeOutToRight";
                if (comp != null)
                {
                    trans = comp.GetPreferredTransition();
                    comp.WhenBack();
                }
                popping.SetTrigger(trans);
            }
        }

        [Subscribe("model://current/user/changed")]
        public void WhenCurrentUserChanged(BaseUser user)
        {
            // Unlike the parent workflow, any ChildUser activates this workflow, and the start
            // command carries the user as its payload.
            iamActive = false;
            currentUser = user as ChildUser;
            if (currentUser == null) { return; }
            iamActive = true;
            navStack.TakeOwnership(this, WhenBack);
            bus.DelayedPublish("cmd://the-app/student-workflow/start", currentUser);
        }

        public void StartWorkflow()
        {
            logger.Debug("StartWorkflow");

            ScreenBuilder home = studentHomeScreen;

            bus.Publish("cmd://music/play", "sfx://music/menu");

            // Registered before the first push, so the delegate is already listening for
            // transition exit events.
            bus.Register(transDelegate);
            navStack.Push(home).Build();
        }

        public void OnWorkflowComplete()
        {
            bus.UnRegister(transDelegate);
            // Of the screen builders, only the locked-mission screen is unloaded here.
            navStack.DestroyExceptRoot();
            missionLockedScreen.Unload();
        }

        public void RefreshWorkflow()
        {
            gradeSelectionManager.Get().UpdateContentIfGradeChanged();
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


        [Subscribe("cmd://live-battle/leave-room/leave/completed")]
        public void OnLiveBattleLeave()
        {
            // Goes back through the stack's own WhenBack rather than this class's method.
            navStack.WhenBack();
        }

        [Subscribe("cmd://live-battle/room/join/aborted")]
        public void OnLiveBattleJoinAborted()
        {
            navStack.WhenBack();
        }

        [Subscribe("cmd://shop/leave")]
        public void OnShopLeave()
        {
            navStack.WhenBack();
            // The shop screen is unloaded straight after the back step, and the avatar screen
            // below is handled the same way.
            goodieShopScreen.Unload();
        }

        [Subscribe("cmd://change-avatar/leave")]
        public void OnChangeAvatarLeave()
        {
            navStack.WhenBack();
            avatarChangeScreen.Unload();
        }

        //App/Workflow/Publics
        //Handling incoming user requests from different screens
        //Triggerd by the menu button - Profile button
        [Subscribe("cmd://navigation/menu")]
        public void WhenMenuClicked()
        {
            // Every navigation away from home publishes this command first.
            bus.Publish("cmd://navigation/leave-home-screen");
            screenHUD.BeginTransaction("7d97481b1fe66f4b51db90da7e794d9f");
            gradeSelectionManager.Get().GetProfile();
            screenHUD.EndTransaction(() =>
            {
                navStack.Push(profileScreen).Build().SetTrigger("WipeInFromBottom");
            },  "7d97481b1fe66f4b51db90da7e794d9f");
        }

        [Subscribe("cmd://debug-screen/tapped")]
        public void WhenDebugScreenClicked()
        {
            navStack.Push(debugScreen).Build().SetTrigger("WipeInFromRight");
        }

        [Subscribe("cmd://goodie-shop/start-goodieshop-tile-clicked")]
        public void WhenGoodieShopClicked()
        {
            bus.Publish("model://shop/show");
            screenHUD.BeginTransaction("transaction://setting-goodieshop");
            goodieShopManager.Get();
            screenHUD.EndTransaction(() =>
            {
                navStack.Push(goodieShopScreen).Build().SetTrigger("WipeInFromRight");
            }, "transaction://setting-goodieshop");
        }

        [Subscribe("cmd://avatar/avatarchange/start")]
        public void WhenAvatarChangeClicked()
        {
            bus.Publish("model://change-avatar/show");
            screenHUD.BeginTransaction("transaction://setting-avatarchange");
            avatarChangeManager.Get();
            screenHUD.EndTransaction(() =>
            {
                navStack.Push(avatarChangeScreen).Build().SetTrigger("WipeInFromRight");
            }, "transaction://setting-avatarchange");
        }

        [Subscribe("cmd://avatar/avatarchange/leave")]
        public void OnLeaveAvatarChange()
        {
            navStack.WhenBack();
        }

        [Subscribe("cmd://mission/start-splashbattle")]
        public void WhenSplashBattleClicked()
        {
            // Stops a repeated tap from pushing a second status screen on top of the first.
            if (navStack.Peek(0) == splashBattleStatusScreen) {
                logger.Debug("SplashBattleStatusScreen already on top of the stack");
                return;
            }
            bus.Publish("cmd://navigation/leave-home-screen");

            screenHUD.BeginTransaction("3c363836cf4e16666669a25da280a1865c2d2874");
            opponentsManager.Get();
            screenHUD.EndTransaction(() =>
            {
                navStack.Push(splashBattleStatusScreen).Build().SetTrigger("WipeInFromRight");
            }, "3c363836cf4e16666669a25da280a1865c2d2874");
        }

        [Subscribe("cmd://mission/start-biglivebattle-button-clicked")]
        public void WhenLiveBattleClicked()
        {
            // The tap is logged to analytics before any navigation happens.
            var trackEvent = new LiveBattleStatTileClicked();
            bus.Publish("cmd://analytics/log-event", trackEvent.AsDictionary());


            bus.Publish("cmd://navigation/leave-home-screen");

            // The same reason string opens and closes the HUD transaction, and the push runs in
            // its callback.
            var reason = "transaction://setting-roomlist-screen";

            screenHUD.BeginTransaction(reason);

            roomsManager.Get().GetRooms();

            screenHUD.EndTransaction(() =>
            {
                navStack.Push(roomsListScreen).Build().SetTrigger("WipeInFromRight");
            }, reason);
        }

        [Subscribe("cmd://live-battle/start")]
        public void OnStartLiveBattle(RoomItemModel room)
        {
            screenHUD.BeginTransaction("transaction://live-battle/start");
            // Pauses the menu track so it resumes where it stopped rather than from the start.
            bus.Publish("cmd://music/pause", new AudioPauseModel { pausedClipName = "sfx://music/menu", willStartFromZero = false });
            roomScreenManager.Get();
            // The screen is pushed without a trigger. LiveBattlePushScreenIfNecessary later plays
            // its wipe-in and ends the HUD transaction opened above.
            isFirstMission = true;
            navStack.Push(liveBattleScreen).Build();
        }

        [Subscribe("cmd://tree-node/tapped")]
        public void OnSubjectClicked()
        {
            bus.Publish("cmd://navigation/leave-home-screen");
            
        }

        [Subscribe("model://content-tree/root/subject")]
        public void OnTrainerCategoryListNavigation()
        {
            navStack.Push(trainerCategoryList).Build().SetTrigger("WipeInFromRight");
        }

        [Subscribe("model://content-tree/root/subject/category")]
        public void OnMissionTrainerListNavigation()
        {
            navStack.Push(missionTrainerList).Build().SetTrigger("WipeInFromRight");
        }

        [Subscribe("model://content-tree/root/subject/category/mission-trainer")]
        public void OnMissionItemListNavigation()
        {
            navStack.Push(missionItemList).Build().SetTrigger("WipeInFromRight");
        }

        [Subscribe("cmd://mission-item/locked-suggested/tapped")]
        public void OnLockedSuggestedMissionItemClicked(MissionItemModel model) //Used when clicking on suggested locked mission
        {
            bus.Publish("cmd://navigation/leave-home-screen");
            // Goes back twice. In between, DeactivateScreenBeingPopped ends the pending transition
            // and hides any recorded exit screen at once instead of waiting for its animation
            // event. The locked screen is then pushed on what remains.
            navStack.WhenBack();
            transDelegate.DeactivateScreenBeingPopped();
            navStack.WhenBack();
            navStack.Push(missionLockedScreen).Build().SetTrigger("WipeInFromRight");
        }

        [Subscribe("cmd://mission-item/tapped")]
        public void OnMissionItemClicked(MissionItemModel model)
        {
            bus.Publish("cmd://navigation/leave-home-screen");
            // Only guest accounts are sent to the locked screen for a locked item; other users
            // reach the start screen even when the item is locked.
            if (currentUser.is_guest_account && model.is_locked)
            {
                navStack.Push(missionLockedScreen).Build().SetTrigger("WipeInFromRight");
            }
            else
            {
                navStack.Push(missionStartScreen).Build().SetTrigger("WipeInFromRight");
            }
        }

        //Triggered by playbutton in mission start screen
        [Subscribe("cmd://mission/start")]
        public void WhenMissionStartClicked()
        {
            bus.Publish("cmd://music/pause");
            isFirstMission = true;
            // Pushed without a trigger; the wipe-in plays only when WhenMissionReadyToPlay sees
            // this screen on top with isFirstMission still set.
            navStack.Push(missionPlayer).Build();
        }

        [Subscribe("cmd://live-battle/screen/push")]
        public void LiveBattlePushScreenIfNecessary() 
        {
            // Example: the first ready signal with the live battle screen on top plays the
            // animation and sets the flag to false, so any later signals do nothing until
            // OnStartLiveBattle sets it again.
            if (navStack.Peek(0) == liveBattleScreen && isFirstMission)
            {
                liveBattleScreen.Build().SetTrigger("WipeInFromBottom");
                isFirstMission = false;
                screenHUD.EndTransaction("transaction://live-battle/start");
            }
        }

        //Triggered when mission ready to play
        [Subscribe("cmd://mission-playlist/ready")]
        public void WhenMissionReadyToPlay()
        {
            if (navStack.Peek(0) == missionPlayer && isFirstMission)
            {
                missionPlayer.Build().SetTrigger("WipeInFromBottom");
                isFirstMission = false;
            }
        }

        [Subscribe("cmd://mission/aborted")]
        public void WhenMissionAborted()
        {
            // Switches from the mission track back to the menu track over a time of 4, then pops
            // through this class's WhenBack.
            bus.Publish("cmd://music/switch", new AudioSwitchModel { nextClipName = "sfx://music/menu", currentClipName = "sfx://music/bossanova", time = 4f });
            WhenBack();
        }

        [Subscribe("cmd://splash-battle/start")]
        public void WhenSplashBattleStarts()
        {
            // Music is paused before the iamActive check, so it pauses even when a parent user is
            // current.
            bus.Publish("cmd://music/pause");
            if (!iamActive) { return; }
            navStack.Push(splashBattleScreen).Build().SetTrigger("WipeInFromBottom");
        }

        [Subscribe("cmd://splash-battle/result")]
        public void WhenSplashBattleResultsAvailable()
        {
            if (!iamActive) { return; }
            navStack.Push(splashBattleResultScreen).Build().SetTrigger("WipeInFromRight");
        }

        /// <summary>
        /// If the grade is changed on the profile-link in refresh API then switch back home-screen
        /// This issue can occure only if Students's profile gets edited in the Parent App, then they are on thr speecif screens of the Student App
        /// When a profile is edited via Student App then it is editable as long as the screen is up
        /// </summary>
        [Subscribe("cmd://refresh/grade/changed")]
        public void OnGradeChangedOnRefresh()
        {
            // The grade-changed command is published only after the stack has been unwound to its
            // root.
            ReturnToHomeScreen();
            bus.Publish("cmd://current/user/grade/changed");
        }

        private void ReturnToHomeScreen()
        {
            // Example: with home, category list and trainer list on the stack, this runs twice.
            // Each back step is finished at once instead of waiting for an animation. The loop
            // ends only as the stack's back call lowers Count.
            while (navStack.Count > 1)
            {
                navStack.WhenBack();
                transDelegate.DeactivateScreenBeingPopped();
            }
        }
    }
}
