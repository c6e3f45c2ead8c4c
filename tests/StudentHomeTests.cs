/*
 * Exercises the student home and its navigation tree. This covers sign-in totals and lists,
 * drilling from subject through category and trainer to a mission's start screen, and the
 * profile's grade switch. It also covers a refresh after a server-side grade change and a guest's
 * route to sign-up. Tests wait with RunUntil on conditions read from the top of NavigationStackV2
 * and on Covered, which holds once the screen below the top is hidden, so each click lands after
 * the previous push has finished. OpenProfile is also used by ShopTests to reach the avatar
 * collection.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using Fenremex.App.IAP;
using Fenremex.App.Landing;
using Fenremex.App.Login;
using Fenremex.App.Mission;
using Fenremex.App.ProfileChild;
using Fenremex.App.Settings;
using Fenremex.App.StudentHome;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC.Builder;
using Fenremex.Start;

namespace Fenremex.Tests {

	public class StudentHomeTests {

		[Fact]
		public void HomeShowsTheChildsTotalsSubjectsAndFeaturedMissions() {
			using (Harness h = new Harness().Boot()) {
				h.SignIn("kid", "kid-pass");
				ScreenBuilder home = Top();
				// Both lists fill after sign-in, so the wait covers two subjects and two featured
				// missions before any label is read.
				h.RunUntil(() => Items<SubjectItemPanel>(home).Length == 2 && Items<MissionItem>(home).Length == 2);

				Assert.Equal(new[] { "Rekenen", "Taal" }, Items<SubjectItemPanel>(home).Select(p => Label(p, "subjectLabel")));
				// A mission label holds its title and level on two lines joined by "\n".
				Assert.Equal("Delen level 1\nLevel 1", Label(Items<MissionItem>(home)[0], "missionLabel"));
				Assert.Equal("180", Label(home.Resolve<HomeHeader>(), "totalXP"));
				Assert.Equal("150", Label(home.Resolve<HomeHeader>(), "totalCoins"));
			}
		}

		[Fact]
		public void TappingDownTheTreeOpensAMissionsStartScreenAndBackReturns() {
			using (Harness h = new Harness().Boot()) {
				MissionStartScreen start = OpenMission(h, "Rekenen", "Level 1");

				Assert.Equal("Delen level 1", Label(start, "headerTitle"));
				Assert.Equal("Eerlijk verdelen tot 20.", Label(start, "description"));
				Assert.True(start.transform.Find("startButton").GetComponent<GenericButton>().interactable);

				// Each Escape is sent only after the HUD leaves its transition and the expected
				// screen is active, so each press steps back one screen: start screen to missions
				// list, then to the category list.
				h.RunUntil(() => !ObjectGraph.main.Get<ScreenHUD>().isInTransition);
				Input.SimulateKeyUp(KeyCode.Escape);
				h.RunUntil(() => Top().Resolve<MissionsListScreen>() != null && Top().Resolve<MissionsListScreen>().gameObject.activeInHierarchy && !ObjectGraph.main.Get<ScreenHUD>().isInTransition);
				Input.SimulateKeyUp(KeyCode.Escape);
				h.RunUntil(() => Top().Resolve<CategoryListScreen>() != null);
				Assert.Equal("Basisrekenen", Label(Top().Resolve<CategoryListScreen>(), "HeaderText"));
			}
		}

		[Fact]
		public void ALockedMissionKeepsPlayDisabled() {
			using (Harness h = new Harness().Boot()) {
				MissionStartScreen start = OpenMission(h, "Rekenen", "Level 3");

				Assert.False(start.transform.Find("startButton").GetComponent<GenericButton>().interactable);
				// A locked mission turns off both the button's interactable flag and its
				// ActionButton component.
				Assert.False(start.transform.Find("startButton").GetComponent<ActionButton>().enabled);
			}
		}

		[Fact]
		public void TheProfileShowsTheChildAndChangingGradeReloadsTheContent() {
			using (Harness h = new Harness().Boot()) {
				h.SignIn("kid", "kid-pass");
				ScreenBuilder home = Top();
				ProfileChildScreen profile = OpenProfile(h);
				Transform next = profile.transform.Find("GradeBottom");
				// The grade label fills in later, so the test waits for "Groep 5" on GradeBottom
				// before using it.
				h.RunUntil(() => Label(next.GetComponent<ActionButton>(), "text") == "Groep 5");
				Assert.Equal("180", Label(profile, "badgeXpText"));

				next.GetComponent<ActionButton>().WhenClicked();
				// The first wait is on the server record's grade_id becoming 3, not on the UI.
				h.RunUntil(() => Kid(h).grade_id == 3);
				h.RunUntil(() => Label(next.GetComponent<ActionButton>(), "text") == null || !next.gameObject.activeSelf);
				Assert.Equal("Groep 4", Label(profile.transform.Find("GradeTop").GetComponent<ActionButton>(), "text"));
				// Inactive panels are included and then filtered on activeSelf, so only shown
				// subjects count once the home beneath reloads to Rekenen and Breuken.
				h.RunUntil(() => home.Resolve<Transform>().GetComponentsInChildren<SubjectItemPanel>(true).Where(p => p.gameObject.activeSelf).Select(p => Label(p, "subjectLabel")).SequenceEqual(new[] { "Rekenen", "Breuken" }));
			}
		}

		[Fact]
		public void AGradeChangedElsewhereTakesTheChildBackHome() {
			using (Harness h = new Harness().Boot()) {
				OpenMission(h, "Taal", "Missie 1");
				// Only the server record changes; the client learns of it through the published
				// refresh command.
				Kid(h).grade_id = 1;

				h.Bus.Publish("cmd://the-app/refresh");
				// After refresh the stack is cut back to one screen, the home, and the logged-in
				// user carries grade 1.
				h.RunUntil(() => ObjectGraph.main.Get<NavigationStackV2>().Count == 1 && Top().Resolve<StudentHomeScreen>() != null);
				Assert.Equal(1, ObjectGraph.main.Get<Fenremex.App.User.IUserManager>().LoggedinUser.grade_id);
			}
		}

		[Fact]
		public void AGuestTappingALockedMissionIsOfferedAMembershipThatOpensTheSignUp() {
			// The harness is not booted yet, so the locale preference is in place before Boot.
			using (Harness h = new Harness()) {
				PlayerPrefs.SetString(LocaleManager.kLocaleKey, "nl-NL");
				h.Boot();
				// Without a sign-in, boot lands on LandingScreen, and its guest button enters the
				// home.
				h.RunUntil(() => Top() != null && Top().Resolve<LandingScreen>() != null && !ObjectGraph.main.Get<ScreenHUD>().isInTransition);
				Top().Resolve<LandingScreen>().transform.Find("guestButton").GetComponent<ActionButton>().WhenClicked();
				h.RunUntil(() => Top().Resolve<StudentHomeScreen>() != null && !ObjectGraph.main.Get<ScreenHUD>().isInTransition);

				TapMission(h, "Rekenen", "Level 3");
				// For a guest, tapping Level 3 opens MissionLockedScreen instead of a start
				// screen.
				h.RunUntil(() => Top().Resolve<MissionLockedScreen>() != null && Covered());
				MissionLockedScreen locked = Top().Resolve<MissionLockedScreen>();
				Assert.Equal("Join the Fenremex family!", Label(locked, "headerTitle"));

				locked.transform.Find("buyButton").GetComponent<ActionButton>().WhenClicked();
				h.RunUntil(() => Top() != null && Top().Resolve<SignupScreen>() != null);
			}
		}

		internal static Fenremex.Server.User Kid(Harness h) {
			// First throws when the store holds no user named "kid".
			return h.Server.Store.Users.First(u => u.username == "kid");
		}

		internal static ScreenBuilder Top() {
			return ObjectGraph.main.Get<NavigationStackV2>().Peek(0);
		}

		/// <summary>
		/// The last push has ended its wipe-in: the screen beneath is hidden.
		/// </summary>
		internal static bool Covered() {
			// Peek(-1) is the screen just below the top; when the top stands alone it is null,
			// which counts as covered.
			ScreenBuilder beneath = ObjectGraph.main.Get<NavigationStackV2>().Peek(-1);
			return beneath == null || !beneath.Resolve<Transform>().gameObject.activeSelf;
		}

		internal static T[] Items<T>(ScreenBuilder screen) where T : Component {
			// Only active components are returned, so hidden items never count toward the lengths
			// the tests wait on.
			return screen.Resolve<Transform>().GetComponentsInChildren<T>();
		}

		internal static string Label(Component owner, string child) {
			return owner.transform.Find(child).GetComponent<Text>().text;
		}

		/// <summary>
		/// Presses the home's menu button and waits for the profile.
		/// </summary>
		internal static ProfileChildScreen OpenProfile(Harness h) {
			Top().Resolve<Transform>().Find("menuButton").GetComponent<CommandButton>().WhenClicked();
			h.RunUntil(() => Top().Resolve<ProfileChildScreen>() != null);
			return Top().Resolve<ProfileChildScreen>();
		}

		/// <summary>
		/// Signs in as kid and opens the start screen of the mission with that level title.
		/// </summary>
		internal static MissionStartScreen OpenMission(Harness h, string subject, string level) {
			h.SignIn("kid", "kid-pass");
			TapMission(h, subject, level);
			h.RunUntil(() => Top().Resolve<MissionStartScreen>() != null && Covered());
			return Top().Resolve<MissionStartScreen>();
		}

		/// <summary>
		/// Taps the subject, its first category and trainer, and the mission with that level title.
		/// </summary>
		private static void TapMission(Harness h, string subject, string level) {
			ScreenBuilder home = Top();
			// The wait depends on exactly two subject panels being shown, which holds for both the
			// signed-in child and the guest.
			h.RunUntil(() => Items<SubjectItemPanel>(home).Length == 2);
			Items<SubjectItemPanel>(home).First(p => Label(p, "subjectLabel") == subject).WhenClicked();
			h.RunUntil(() => Top().Resolve<CategoryListScreen>() != null && Covered() && Items<CategoryItem>(Top()).Length > 0);
			// The first category item on the category list screen is pressed, and then the first
			// item on the following list.
			Items<CategoryItem>(Top())[0].WhenClicked();
			h.RunUntil(() => Top().Resolve<CategoryList>() != null && Covered() && Items<CategoryItem>(Top()).Length > 0);
			Items<CategoryItem>(Top())[0].WhenClicked();
			h.RunUntil(() => Top().Resolve<MissionsListScreen>() != null && Covered() && Items<MissionItem>(Top()).Length > 0);
			Items<MissionItem>(Top()).First(m => Label(m, "missionLabel") == level).WhenClicked();
		}
	}
}
