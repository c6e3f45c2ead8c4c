/*
 * Drives the booted app through country choice, login, guest sign-in, logout, saved-user tiles,
 * token refresh and expiry, a closed school and an update offer, checking screens, workflow and
 * saved state against the harness's server. Most tests set the locale before booting and so expect
 * the landing page rather than the country picker. Relaunch rebuilds the scene on the same
 * harness, so a second boot sees what the first left behind, and the current workflow is read by
 * reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using Xunit;

using UnityEngine;
using UnityEngine.UI;

using Fenremex.App;
using Fenremex.App.Landing;
using Fenremex.App.Login;
using Fenremex.App.ProfileChild;
using Fenremex.App.StudentHome;
using Fenremex.App.UpdateApp;
using Fenremex.App.UserTile;
using Fenremex.App.User;
using Fenremex.App.Settings;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.Network;
using Fenremex.Core.i18n;
using Fenremex.Start;
using Fenremex.TheApp;

namespace Fenremex.Tests {

	public class LoginTests {

		/// <summary>
		/// Looked up on every access, so after Relaunch these follow whatever ObjectGraph.main
		/// holds for the new boot.
		/// </summary>
		private static NavigationStackV2 NavStack {
			get { return ObjectGraph.main.Get<NavigationStackV2>(); }
		}

		private static ScreenHUD HUD {
			get { return ObjectGraph.main.Get<ScreenHUD>(); }
		}

		private static bool OnTop<T>() {
			return NavStack.Count > 0 && NavStack.Peek(0).Resolve<T>() != null;
		}

		/// <summary>
		/// Boots with a country chosen at an earlier launch.
		/// </summary>
		private static Harness BootInTheNetherlands() {
			Harness h = new Harness();
			// Written after the harness has set its run folder and before Boot, so the booting app
			// already finds a chosen locale.
			PlayerPrefs.SetString(LocaleManager.kLocaleKey, "nl-NL");
			return h.Boot();
		}

		/// <summary>
		/// Opens the profile from the student home's menu and presses its logout.
		/// </summary>
		private static void LogOut(Harness h) {
			ProfileChildScreen profile = StudentHomeTests.OpenProfile(h);
			h.RunUntil(() => !HUD.isInTransition);
			profile.WhenLogoutClicked();
			// Logout counts as done only once the login workflow is current, with the saved-user
			// tiles on top and no transition running.
			h.RunUntil(() => CurrentWorkflow(h) is LoginWorkflow && OnTop<UserTilesScreen>() && !HUD.isInTransition);
		}

		/// <summary>
		/// Picks the next grade on the profile, which asks the server with the user's token.
		/// </summary>
		private static void ChangeGrade(Harness h) {
			ProfileChildScreen profile = StudentHomeTests.OpenProfile(h);
			// Waits out the profile's opening transition before pressing, as LogOut does.
			h.RunUntil(() => !HUD.isInTransition);
			profile.transform.Find("GradeBottom").GetComponent<ActionButton>().WhenClicked();
		}

		private static UserTile[] Tiles() {
			return NavStack.Peek(0).Resolve<UserTilesScreen>().GetComponentsInChildren<UserTile>();
		}

		/// <summary>
		/// Quits and starts the app again in the same run folder, against the same server.
		/// </summary>
		private static void Relaunch(Harness h) {
			// Only the frame loop is reset; Server and RunFolder are left alone, so the second
			// boot starts from what the first left in them.
			FrameLoop.Reset();
			h.App = TheScene.Build();
		}

		private static void Run(Harness h, int frames) {
			// A fixed count of frames with no condition, used to show that a state still holds
			// rather than to wait for one.
			for (int i = 0; i < frames; i++) {
				FrameLoop.Step();
				System.Threading.Thread.Sleep(1);
			}
		}

		/// <summary>
		/// The workflow the app runs now (AppWorkflowManager's current layer, which it keeps to itself).
		/// </summary>
		private static IWorkflowManager CurrentWorkflow(Harness h) {
			AppWorkflowManager manager = h.App.startupTarget.GetComponentInChildren<AppWorkflowManager>();
			if (manager == null) return null;
			// Renaming the private currentLayer field makes GetField return null and the next line
			// throw.
			FieldInfo layer = typeof(AppWorkflowManager).GetField("currentLayer", BindingFlags.Instance | BindingFlags.NonPublic);
			ScreenBuilder current = (ScreenBuilder)layer.GetValue(manager);
			// Null before the manager exists or while no layer is set, which the callers'
			// is-checks treat as not matching.
			return current == null ? null : current.Resolve<IWorkflowManager>();
		}

		private static Func<bool> StudentHomeShows(Harness h) {
			// Returned as a predicate so RunUntil re-checks it each frame; invoking it with ()
			// gives an immediate check.
			return () => CurrentWorkflow(h) is StudentWorkflow && OnTop<StudentHomeScreen>() && !HUD.isInTransition;
		}

		private static UpdateAppScreen UpdateOffer(Harness h) {
			return h.App.mainStuff.target.GetComponentInChildren<UpdateAppScreen>();
		}

		private static BaseUser LoggedInUser {
			get { return ObjectGraph.main.Get<IUserManager>().LoggedinUser; }
		}

		[Fact]
		public void FirstLaunchCountryChoiceLeadsToTheLandingPage() {
			using (Harness h = new Harness().Boot()) {
				h.RunUntil(() => OnTop<SettingsScreen>());
				CountryPicker picker = NavStack.Peek(0).Resolve<CountryPicker>();
				// The device's country comes first; the server offers one more.
				picker.countries.Where(c => c.gameObject.activeSelf).Last().WhenClicked();
				NavStack.Peek(0).Resolve<SettingsScreen>().transform.Find("okButton").GetComponent<ActionButton>().WhenClicked();
				h.RunUntil(() => OnTop<LandingScreen>() && !HUD.isInTransition);
				Assert.Equal("nl-NL", ObjectGraph.main.Get<ILocaleManager>().Locale.Name);
				Assert.False(ObjectGraph.main.Get<ILocaleManager>().IsFirstTime);
			}
		}

		[Fact]
		public void AWrongPasswordShowsTheServersMessageAndTheRightOneStartsTheStudentWorkflow() {
			using (Harness h = BootInTheNetherlands()) {
				h.LogIn("kid", "wrong-pass");
				Transform explanation = NavStack.Peek(0).Resolve<LoginScreen>().transform.Find("Explanation");
				// The explanation only counts once it is active and the screen has settled, since
				// its text is checked next.
				h.RunUntil(() => explanation.gameObject.activeSelf && !HUD.isInTransition);
				Assert.Equal("Invalid username and password combination", explanation.GetComponent<Text>().text);
				Assert.True(OnTop<LoginScreen>());
				Assert.Same(h.App.mainStuff.camera, Camera.main);

				h.Submit("kid", "kid-pass");
				h.RunUntil(StudentHomeShows(h));
				Assert.Equal("101", LoggedInUser.id);
			}
		}

		[Fact]
		public void TheNextLaunchResumesTheSavedUserWithItsToken() {
			using (Harness h = BootInTheNetherlands()) {
				h.LogIn("kid", "kid-pass");
				h.RunUntil(StudentHomeShows(h));
				Relaunch(h);
				h.RunUntil(() => StudentHomeShows(h)() && LoggedInUser != null);
				Assert.Equal("101", LoggedInUser.id);

				// Back in the app later: /init is loaded again, and the student stays where it was.
				ObjectGraph.main.Get<RefreshManager>().OnApplicationPause(false);
				// 120 frames without a condition: the student home must still be on top after the
				// reload.
				Run(h, 120);
				Assert.True(StudentHomeShows(h)());
			}
		}

		[Fact]
		public void GuestLoginStartsTheStudentWorkflowAsANewGuest() {
			using (Harness h = BootInTheNetherlands()) {
				h.RunUntil(() => OnTop<LandingScreen>() && !HUD.isInTransition);
				NavStack.Peek(0).Resolve<LandingScreen>().transform.Find("guestButton").GetComponent<ActionButton>().WhenClicked();
				h.RunUntil(StudentHomeShows(h));
				Assert.True(LoggedInUser.is_guest_account);
				// The server's store must hold a guest user with the same id as the app's user.
				Assert.Contains(h.Server.Store.Users, u => u.is_guest && u.id == LoggedInUser.id);
			}
		}

		[Fact]
		public void LoggingOutListsTheSavedUsersWhoseTilesSignInOrAreRemoved() {
			using (Harness h = BootInTheNetherlands()) {
				h.LogIn("kid", "kid-pass");
				h.RunUntil(StudentHomeShows(h));
				LogOut(h);
				Assert.Null(LoggedInUser);
				NavStack.Peek(0).Resolve<UserTilesScreen>().transform.Find("NewLoginButton").GetComponent<ActionButton>().WhenClicked();
				h.RunUntil(() => OnTop<LoginScreen>() && !HUD.isInTransition);
				h.Submit("sam", "sam-pass");
				h.RunUntil(StudentHomeShows(h));

				LogOut(h);
				Assert.Equal(new[] { "Kim", "Sam" }, Tiles().Select(t => t.transform.Find("Name").GetComponent<Text>().text));
				// Tile 1 is Sam's, so clicking it signs in user 102 without a password.
				Tiles()[1].WhenClicked();
				h.RunUntil(StudentHomeShows(h));
				Assert.Equal("102", LoggedInUser.id);

				LogOut(h);
				// Removing one tile leaves one; removing the last returns to the landing page with
				// no saved users left for the locale.
				Tiles()[0].WhenRemoveClicked();
				h.RunUntil(() => Tiles().Length == 1);
				Tiles()[0].WhenRemoveClicked();
				h.RunUntil(() => OnTop<LandingScreen>() && !HUD.isInTransition);
				Assert.Empty(ObjectGraph.main.Get<ILoginManager>().GetUsersByCurrentLocale());
			}
		}

		[Fact]
		public void AnExpiredAccessTokenIsRefreshedAndTheNewOneKeptForTheNextLaunch() {
			using (Harness h = BootInTheNetherlands()) {
				// Tokens issued now expire after one second; ones issued after the reset below
				// last an hour.
				h.Server.Store.TokenSeconds = 1;
				h.LogIn("kid", "kid-pass");
				h.RunUntil(StudentHomeShows(h));
				h.Server.Store.TokenSeconds = 3600;
				// Sleeps past the one-second expiry so the grade change meets an expired token.
				System.Threading.Thread.Sleep(1100);

				ChangeGrade(h);
				// Only a token issued under the 3600-second setting can expire more than 30
				// minutes from now, so this proves the refresh happened.
				h.RunUntil(() => LoggedInUser.token.expires_at > DateTime.Now.AddMinutes(30));

				Relaunch(h);
				h.RunUntil(() => StudentHomeShows(h)() && LoggedInUser != null);
			}
		}

		[Fact]
		public void ARefusedRefreshTokenSignsTheUserOutAndItsTileAsksForThePassword() {
			using (Harness h = BootInTheNetherlands()) {
				h.Server.Store.TokenSeconds = 1;
				h.LogIn("kid", "kid-pass");
				h.RunUntil(StudentHomeShows(h));
				// Held so its error code can still be read after the user is signed out.
				BaseUser kid = LoggedInUser;
				// The test redeems the refresh token at the store itself, so the app's later
				// attempt is the one expected to be refused.
				h.Server.Store.Refresh(kid.token.refresh_token);
				System.Threading.Thread.Sleep(1100);

				ChangeGrade(h);
				h.RunUntil(() => CurrentWorkflow(h) is LoginWorkflow && OnTop<UserTilesScreen>() && !HUD.isInTransition);
				Assert.Equal("access_denied", kid.http401_error_code);
				// The refused user's tile shows its warning, and clicking it asks for the password
				// on the login screen.
				Assert.True(Tiles()[0].errorWarning.activeSelf);

				Tiles()[0].WhenClicked();
				h.RunUntil(() => OnTop<LoginScreen>() && !HUD.isInTransition);
			}
		}

		[Fact]
		public void AClosedSchoolShowsTheClosedScreenAtLoginAndAtTheNextLaunch() {
			using (Harness h = BootInTheNetherlands()) {
				h.LogIn("closed", "closed-pass");
				h.RunUntil(() => OnTop<SIDKClosedScreen>() && !HUD.isInTransition);
				Assert.False(LoggedInUser.can_play);

				Relaunch(h);
				// After the relaunch the closed screen returns once the user is restored, and must
				// stay for 120 frames under the login workflow.
				h.RunUntil(() => OnTop<SIDKClosedScreen>() && LoggedInUser != null);
				Run(h, 120);
				Assert.True(OnTop<SIDKClosedScreen>());
				Assert.IsType<LoginWorkflow>(CurrentWorkflow(h));
			}
		}

		[Fact]
		public void ANewerBuildOnTheServerOpensTheUpdateOffer() {
			using (Harness h = new Harness()) {
				// Set before Boot, which is why this harness is made unbooted, so the server
				// reports the newer build from the start.
				h.Server.Store.Init["android_latest_build"] = 100000;
				h.Boot();
				h.RunUntil(() => UpdateOffer(h) != null && UpdateOffer(h).gameObject.activeInHierarchy);
			}
		}
	}
}
