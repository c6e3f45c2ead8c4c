/*
 * Exercises push notifications end to end. SignInWithPush signs in and waits for the server to
 * hold the device's push token. PushService.Send then delivers a payload built by Push to that
 * token, and the tests watch the banner returned by Banner and the top of the navigation stack. A
 * BattleItemProbe registered on the bus records the battle item published when a notification is
 * opened, so the opponent id can be checked. Two more tests cover the attribution SDK's setup at
 * boot and the device debugger screen reached from the profile.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SimpleJson;
using Xunit;

using Fenremex.App;
using Fenremex.App.DeviceDebugger;
using Fenremex.App.Login;
using Fenremex.App.NotificationMessage;
using Fenremex.App.ProfileChild;
using Fenremex.App.SplashBattle;
using Fenremex.App.StudentHome;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using Fenremex.TheApp;

namespace Fenremex.Tests {

	public class NotificationTests {

		[Fact]
		public void SigningInRegistersTheDeviceForPushNotifications() {
			using (Harness h = new Harness().Boot()) {
				// The test passes once SignInWithPush returns, that is, when the server has stored
				// a push token for the signed-in user.
				SignInWithPush(h);
			}
		}

		[Fact]
		public void AChallengePushShowsItsBannerAndATapOpensThatOpponentsBattle() {
			using (Harness h = new Harness().Boot()) {
				Server.User kid = SignInWithPush(h);
				BattleItemProbe probe = new BattleItemProbe();
				// The probe is registered before any push is sent so the battle item published on
				// opening is not missed.
				h.Bus.Register(probe);

				PushService.Send(kid.push_token, Push("splash_battle_challenge", "101", "302", "Daan daagt je uit!"));
				GameObject banner = Banner();
				Text message = banner.transform.Find("message").GetComponent<Text>();
				h.RunUntil(() => banner.activeInHierarchy && message.text == "Daan daagt je uit!");

				// The tap calls the banner's click handler directly; the wait then needs a battle
				// item on the probe, the banner hidden and the battle status screen on top of the
				// stack.
				banner.GetComponent<NotificationMessage>().OnPointerClick(new PointerEventData(EventSystem.current));
				StudentWorkflow workflow = GameObject.Find("StudentWorkflow(Clone)").GetComponent<StudentWorkflow>();
				NavigationStackV2 navStack = ObjectGraph.main.Get<NavigationStackV2>();
				h.RunUntil(() => probe.item != null && !banner.activeInHierarchy && navStack.Peek(0) == workflow.splashBattleStatusScreen);
				Assert.Equal("302", probe.item.user_id);
			}
		}

		[Fact]
		public void APushThatArrivesInTheBackgroundOpensItsBattleWhenTheAppComesBack() {
			using (Harness h = new Harness().Boot()) {
				Server.User kid = SignInWithPush(h);
				BattleItemProbe probe = new BattleItemProbe();
				h.Bus.Register(probe);

				// The push arrives while the app is paused, and five frames pass before it
				// resumes. On resume the app must go straight to the battle screen, and the banner
				// must not carry the message.
				FrameLoop.SendApplicationPause(true);
				PushService.Send(kid.push_token, Push("splash_battle_result", "101", "303", "De uitslag is er!"));
				FrameLoop.RunFrames(5);
				FrameLoop.SendApplicationPause(false);
				StudentWorkflow workflow = GameObject.Find("StudentWorkflow(Clone)").GetComponent<StudentWorkflow>();
				NavigationStackV2 navStack = ObjectGraph.main.Get<NavigationStackV2>();
				h.RunUntil(() => probe.item != null && navStack.Peek(0) == workflow.splashBattleStatusScreen);
				Assert.Equal("303", probe.item.user_id);
				Assert.NotEqual("De uitslag is er!", Banner().transform.Find("message").GetComponent<Text>().text);
			}
		}

		[Fact]
		public void APushForAnotherUserShowsNothingAndTheNextOneStillShows() {
			using (Harness h = new Harness().Boot()) {
				Server.User kid = SignInWithPush(h);

				// The first push is addressed to user 102 while the signed-in user is 101; a push
				// for 101 follows right after on the same token.
				PushService.Send(kid.push_token, Push("splash_battle_result", "102", "303", "Voor Sam"));
				PushService.Send(kid.push_token, Push("splash_battle_result", "101", "303", "De uitslag is er!"));
				GameObject banner = Banner();
				Text message = banner.transform.Find("message").GetComponent<Text>();
				bool shownToKid = false;
				// shownToKid is updated on every poll, so the other user's message showing even
				// for a single frame fails the test; the wait itself ends on the second message.
				h.RunUntil(() => {
					shownToKid |= message.text == "Voor Sam";
					return banner.activeInHierarchy && message.text == "De uitslag is er!";
				});
				Assert.False(shownToKid);
			}
		}

		[Fact]
		public void TheAppStartsAppsFlyerWithItsKey() {
			using (Harness h = new Harness().Boot()) {
				h.RunUntil(() => GameObject.Find("AppsFlyerManager(Clone)") != null);
				// Once the manager object exists, the key and the conversion data receiver name
				// held in static fields are checked.
				Assert.Equal("YOUR_APPSFLYER_DEV_KEY", AppsFlyer.DevKey);
				Assert.Equal("AppsFlyerTrackerCallbacks", AppsFlyer.ConversionDataReceiver);
			}
		}

		[Fact]
		public void TheDeviceDebuggerShowsTheScreenMetricsAndTheChangelog() {
			using (Harness h = new Harness().Boot()) {
				h.SignIn("kid", "kid-pass");
				StudentHomeTests.OpenProfile(h).transform.Find("debugButton").GetComponent<ActionButton>().WhenClicked();
				NavigationStackV2 navStack = ObjectGraph.main.Get<NavigationStackV2>();
				// The debugger screen is reached through the profile's debug button and must end
				// up on top of the stack.
				h.RunUntil(() => navStack.Peek(0).Resolve<DebuggerDeviceScreen>() != null);
				DebuggerDeviceScreen screen = navStack.Peek(0).Resolve<DebuggerDeviceScreen>();
				Text content = screen.transform.Find("DebuggerContent").GetComponent<Text>();
				// The content text is filled after the screen appears, so the substring checks
				// wait for it to be non-empty.
				h.RunUntil(() => content.text.Length > 0);
				Assert.Contains("-ScreenSize          :[1080x1920]", content.text);
				Assert.Contains("-DragThreshold       :21", content.text);
				// Checking the first generated changelog entry keeps the test in step with the
				// changelog instead of a fixed text.
				Assert.Contains(Fenremex.ChangelogGenerated.changeLog[0], content.text);

				screen.transform.Find("BackButton").GetComponent<CommandButton>().WhenClicked();
				h.RunUntil(() => navStack.Peek(0).Resolve<ProfileChildScreen>() != null);
			}
		}

		static JsonObject Push(string type, string forUser, string opponent, string message) {
			// for_user_id decides whether the signed-in user sees the push; the tests vary the
			// type, the recipient, the opponent and the message.
			return new JsonObject {
				{ "notification_type", type },
				{ "notification_time", "2024-05-01T10:00:00Z" },
				{ "for_user_id", forUser },
				{ "opponent_user_id", opponent },
				{ "message", message }
			};
		}

		/// <summary>
		/// Signs kid in and waits until the server holds the device's push token.
		/// </summary>
		static Server.User SignInWithPush(Harness h) {
			// The record for id 101 is taken before signing in and then polled until its
			// push_token is set, which ties this login to that id.
			Server.User kid = h.Server.Store.UserById("101");
			h.SignIn("kid", "kid-pass");
			h.RunUntil(() => kid.push_token != null);
			return kid;
		}

		static GameObject Banner() {
			AppWorkflowManager manager = GameObject.Find("AppWorkflowManager(Clone)").GetComponent<AppWorkflowManager>();
			// Looks the workflow manager up again on each call and returns the pushMessage child
			// of the notification container.
			return manager.notificationPopUpBuilder.Resolve<NotificationMessageContainer>().transform.Find("pushMessage").gameObject;
		}

		class BattleItemProbe {
			/// <summary>
			/// Holds only the last item published on the topic; null means nothing has been
			/// published since registration.
			/// </summary>
			public BattleItemModel item;

			[Subscribe("model://current/battle-item")]
			public void WhenBattleItem(BattleItemModel item) {
				this.item = item;
			}
		}
	}
}
