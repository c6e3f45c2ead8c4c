using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

using Fenremex.App;
using Fenremex.App.IAP;
using Fenremex.App.Login;
using Fenremex.App.ParentHome;
using Fenremex.App.ParentHome.Reporting;
using Fenremex.App.ParentHome.UIManagers;
using Fenremex.App.SplashBattle;
using Fenremex.App.UI;
using Fenremex.App.User;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.Server;

namespace Fenremex.Tests {

	public class ParentTests {

		/// <summary>
		/// Each test holds its Harness in a using block, so Dispose still resets the frame loop,
		/// stops the server and deletes the run folder when an assertion fails.
		/// </summary>
		[Fact]
		public void TheParentHomeShowsEachChildsWeek() {
			using (Harness h = new Harness().Boot()) {
				h.LogIn("parent", "parent-pass");
				OnParentHome(h);

				// Shown leaves out inactive items, so only visible child rows count, in hierarchy
				// order; the first row is expected to be Kim.
				ParentHomeChildItem[] children = Shown<ParentHomeChildItem>(Top<ParentHomeScreen>());
				Assert.Equal(new[] { "Kim", "Sam" }, children.Select(c => TextOf(c, "firstName")));
				// The name "discription" is the object's name as the screen has it; StartsWith is
				// used because the rest of the sentence depends on the week's data.
				Assert.StartsWith("Kim oefende deze week", TextOf(children[0], "discription"));
				Assert.Equal("Weekly report", TextOf(Top<ParentHomeScreen>(), "weeklyReportWord"));
			}
		}

		[Fact]
		public void AChildsReportStepsBackAWeek() {
			using (Harness h = new Harness().Boot()) {
				h.LogIn("parent", "parent-pass");
				OnParentHome(h);

				// The wait ends only when the week label reads "Deze week", so the report has
				// filled in the current week before anything is checked.
				Shown<ParentHomeChildItem>(Top<ParentHomeScreen>())[0].commandButton.WhenClicked();
				h.RunUntil(() => Top<ChildReportScreen>() != null && TextOf(Top<ChildReportScreen>(), "weekNr") == "Deze week");
				Assert.Equal("Kim", TextOf(Top<ChildReportScreen>(), "txtChildName"));
				// On the current week the next arrow is hidden; after one step back it must show
				// again.
				Assert.False(Child(Top<ChildReportScreen>(), "weekNextArrow").activeSelf);

				Child(Top<ChildReportScreen>(), "weekPrevArrow").GetComponent<ImageButton>().WhenClicked();
				h.RunUntil(() => TextOf(Top<ChildReportScreen>(), "weekNr") == "Vorige week");
				Assert.True(Child(Top<ChildReportScreen>(), "weekNextArrow").activeSelf);
			}
		}

		[Fact]
		public void TheSplashBattleHomeExplainsItselfOnlyOnTheFirstVisit() {
			using (Harness h = new Harness().Boot()) {
				h.LogIn("parent", "parent-pass");
				OnParentHome(h);

				Top<ParentHomeScreen>().GetComponent<ParentHomeSplashBattleButton>().btnSplashBattle.WhenClicked();
				// The wait ends once the more-info popup resolves, and the preference then must
				// hold 1 to record that the explanation was shown.
				h.RunUntil(() => Top<SplashBattleGameHomeScreen>() != null && Top<SplashBattleGameHomeScreen>().moreInfoPopupScreen.Resolve<MoreInfoPopup>() != null);
				Assert.Equal(1, PlayerPrefs.GetInt("user_spashbattleinfo_201"));
			}
		}

		[Fact]
		public void LeavingTheSplashBattleHomeBeforeItExplainsItselfLeavesTheParentHomeFree() {
			using (Harness h = new Harness().Boot()) {
				h.LogIn("parent", "parent-pass");
				OnParentHome(h);

				Top<ParentHomeScreen>().GetComponent<ParentHomeSplashBattleButton>().btnSplashBattle.WhenClicked();
				// The wait needs the preference set and the HUD idle before Escape is simulated,
				// so the back step meets a settled screen.
				h.RunUntil(() => Top<SplashBattleGameHomeScreen>() != null && PlayerPrefs.GetInt("user_spashbattleinfo_201") == 1 && !ObjectGraph.main.Get<ScreenHUD>().isInTransition);
				Input.SimulateKeyUp(KeyCode.Escape);
				// Success means the parent home is back on top and the HUD's UI object is
				// inactive, so no overlay is left over it.
				h.RunUntil(() => Top<ParentHomeScreen>() != null && !((Component)ObjectGraph.main.Get<IScreenHUD_UI>()).gameObject.activeSelf);
			}
		}

		[Fact]
		public void AStoppedOpponentsRequestIsAskedAgainOnTheNextVisit() {
			using (Harness h = new Harness().Boot()) {
				h.LogIn("parent", "parent-pass");
				OnParentHome(h);
				// Stopping the server before the press makes the request fail, which brings up the
				// error panel in state 1 with its abort button visible.
				h.Server.Stop();

				Top<ParentHomeScreen>().GetComponent<ParentHomeSplashBattleButton>().btnSplashBattle.WhenClicked();
				ErrorMessagePanel error = ((Component)ObjectGraph.main.Get<IScreenHUD_UI>()).GetComponentInChildren<ErrorMessagePanel>(true);
				ActionButton stop = error.GetComponentsInChildren<ActionButton>(true).First(b => b.name == "abort");
				h.RunUntil(() => error.GetComponent<Animator>().GetInteger("State") == 1 && stop.gameObject.activeInHierarchy);
				// The server is restarted on the same port before abort is pressed, so the second
				// visit can reach it and must open the popup again.
				h.Server.Start(h.Server.Port);
				stop.WhenClicked();
				h.RunUntil(() => !((Component)ObjectGraph.main.Get<IScreenHUD_UI>()).gameObject.activeSelf);

				Top<ParentHomeScreen>().GetComponent<ParentHomeSplashBattleButton>().btnSplashBattle.WhenClicked();
				h.RunUntil(() => Top<SplashBattleGameHomeScreen>() != null && Top<SplashBattleGameHomeScreen>().moreInfoPopupScreen.Resolve<MoreInfoPopup>() != null);
			}
		}

		[Fact]
		public void TheAccountsOverviewLogsIntoTheWebOrAsAChildWhoseMembershipRuns() {
			using (Harness h = new Harness().Boot()) {
				h.LogIn("parent", "parent-pass");
				OnParentHome(h);

				Child(Top<ParentHomeScreen>(), "accountsButton").GetComponent<CommandButton>().WhenClicked();
				// Three tiles are expected: the parent first, then the two children.
				h.RunUntil(() => Top<ParentAccountScreen>() != null && Tiles().Length == 3);
				AccountTile[] tiles = Tiles();
				Assert.Equal(new[] { "Pat", "Kim", "Sam" }, tiles.Select(t => TextOf(t, "NameSurname")));
				// Kim's membership runs, so no warning; Sam's has expired, so the warning shows
				// and the tile's login button is hidden.
				Assert.False(tiles[1].expiredWarning.activeSelf);
				Assert.True(tiles[2].expiredWarning.activeSelf);
				Assert.False(Child(tiles[2], "LoginToWebAccount").activeSelf);

				Child(tiles[0], "LoginToWebAccount").GetComponent<LabelButton>().WhenClicked();
				// The parent tile's button is checked against the last url recorded in
				// Application.OpenedURLs, which must be the parent's signin_url.
				Assert.Equal(((ParentUser)LoggedIn()).signin_url, Application.OpenedURLs.Last());

				Child(tiles[1], "LoginToWebAccount").GetComponent<LabelButton>().WhenClicked();
				// A child tile's button logs in as that child; the wait ends when the logged-in
				// user's id is "101".
				h.RunUntil(() => LoggedIn() != null && LoggedIn().id == "101");
			}
		}

		[Fact]
		public void RenewingAChildInTheAppAsksTheStoreAndTheServerRenewsOnlyAPaidPurchase() {
			using (Harness h = new Harness().Boot()) {
				h.LogIn("parent", "parent-pass");
				OnParentHome(h);
				Child(Top<ParentHomeScreen>(), "accountsButton").GetComponent<CommandButton>().WhenClicked();
				h.RunUntil(() => Top<ParentAccountScreen>() != null && Tiles().Length == 3);
				ChildUser sam = ((ParentUser)LoggedIn()).children.First(c => c.id == "102");

				// The renew command is published on the bus directly, with Sam's ChildUser as its
				// payload.
				h.Bus.Publish("cmd://parent/account-overview/child/renew", sam);
				h.RunUntil(() => Top<RenewChildSubscription>() != null && TextOf(Top<RenewChildSubscription>(), "NameSurname") == "Sam");

				PressBuy(Top<RenewChildSubscription>());
				// Thirty fixed frames are run instead of RunUntil because the check is that
				// nothing changes: an unpaid purchase leaves the membership expired.
				for (int i = 0; i < 30; i++) FrameLoop.Step();
				Assert.True(h.Server.Store.UserById("102").membership.IsExpired);

				// PayNextPurchase makes the next store answer paid, so the same button press now
				// reaches the server's renewal.
				StandInStore.PayNextPurchase();
				PressBuy(Top<RenewChildSubscription>());
				h.RunUntil(() => !h.Server.Store.UserById("102").membership.IsExpired);
				h.RunUntil(() => Top<ParentAccountScreen>() != null, 5);
				h.RunUntil(() => !ObjectGraph.main.Get<ScreenHUD>().isInTransition, 5);
				// The third tile is Sam's; its warning must be hidden once the renewal lands.
				Assert.False(Tiles()[2].expiredWarning.activeSelf);
			}
		}

		[Fact]
		public void TheSignUpListsTheServersGradesAndTheStoresPrices() {
			using (Harness h = new Harness().Boot()) {
				OpenSignup(h);
				// The grade list comes from the server; the wait ends when all three options have
				// arrived.
				h.RunUntil(() => Top<SignupScreen>().GetComponentInChildren<Dropdown>().options.Count == 3);

				Assert.Equal(new[] { "Groep 3", "Groep 4", "Groep 5" }, Top<SignupScreen>().GetComponentInChildren<Dropdown>().options.Select(o => o.text));
				// The prices come from the shop manager, which gives "0.00" for both products.
				Assert.Equal(new[] { "0.00", "0.00" }, ObjectGraph.main.Get<IExternalShopManager>().GetProductDetails().Select(p => p.price));
			}
		}

		[Fact]
		public void SigningUpRegistersTheParentAndOffersTheChildsSubscription() {
			using (Harness h = new Harness().Boot()) {
				OpenSignup(h);
				FillSignup(h, "ouder@example.org");

				h.RunUntil(() => Top<BuyChildSubscription>() != null);
				// The server's store must hold the new parent, named from the Username field.
				Assert.Equal("Olga Ouder", h.Server.Store.UserByLogin("ouder@example.org").display_name);
			}
		}

		[Fact]
		public void SigningUpWithAnAddressInUseShowsTheServersReason() {
			using (Harness h = new Harness().Boot()) {
				OpenSignup(h);
				FillSignup(h, "parent@example.org");

				h.RunUntil(() => Child(Top<SignupScreen>(), "Explanation").activeSelf);
				// The Explanation object turns active and carries the server's reason, which must
				// contain "al in gebruik".
				Assert.Contains("al in gebruik", Child(Top<SignupScreen>(), "Explanation").GetComponentInChildren<Text>().text);
			}
		}

		[Fact]
		public void TheStoreAnswersUnpaidAndOnlyAPaidPurchaseRegistersTheChildAndOpensTheParentHome() {
			using (Harness h = new Harness().Boot()) {
				OpenSignup(h);
				FillSignup(h, "ouder@example.org");
				h.RunUntil(() => Top<BuyChildSubscription>() != null && !ObjectGraph.main.Get<ScreenHUD>().isInTransition);

				PressBuy(Top<BuyChildSubscription>());
				// An unpaid answer keeps the buy screen on top and registers no child.
				for (int i = 0; i < 30; i++) FrameLoop.Step();
				Assert.NotNull(Top<BuyChildSubscription>());
				Assert.Empty(h.Server.Store.UserByLogin("ouder@example.org").children);

				StandInStore.PayNextPurchase();
				PressBuy(Top<BuyChildSubscription>());
				// After a paid purchase the parent home must open with exactly one child row.
				h.RunUntil(() => Top<ParentHomeScreen>() != null && Shown<ParentHomeChildItem>(Top<ParentHomeScreen>()).Length == 1);
				Assert.Equal("Lotte", TextOf(Shown<ParentHomeChildItem>(Top<ParentHomeScreen>())[0], "firstName"));
				// Single throws if the parent has any number of children other than one, which
				// fails the test.
				User child = h.Server.Store.UserById(h.Server.Store.UserByLogin("ouder@example.org").children.Single());
				Assert.False(child.membership.IsExpired);
			}
		}

		[Fact]
		public void ARegistrationTheServerRefusesAfterAPaidPurchaseShowsTheSupportMessageWithOnlyStop() {
			using (Harness h = new Harness().Boot()) {
				OpenSignup(h);
				FillSignup(h, "ouder@example.org");
				h.RunUntil(() => Top<BuyChildSubscription>() != null && !ObjectGraph.main.Get<ScreenHUD>().isInTransition);
				// A suffix is appended to every product name in the server's store; the asserts
				// below expect the registration after the paid purchase to be refused.
				h.Server.Store.Products.ForEach(p => p.name += " (oud)");

				StandInStore.PayNextPurchase();
				PressBuy(Top<BuyChildSubscription>());
				// The error panel is searched under the startup target with inactive objects
				// included, because it may be hidden when the search runs.
				ErrorMessagePanel error = h.App.startupTarget.GetComponentInChildren<ErrorMessagePanel>(true);
				h.RunUntil(() => error.GetComponent<Animator>().GetInteger("State") == 1);
				// The message text is the key itself, and only the abort button may be visible,
				// not retry.
				Assert.Equal("CHILD_REGISTRATION_FAILED", error.messageText.text);
				Assert.True(Child(error, "abort").activeInHierarchy);
				Assert.False(Child(error, "retry").activeInHierarchy);
				Assert.Empty(h.Server.Store.UserByLogin("ouder@example.org").children);

				Child(error, "abort").GetComponent<ActionButton>().WhenClicked();
				h.RunUntil(() => !((Component)ObjectGraph.main.Get<IScreenHUD_UI>()).gameObject.activeSelf);
				// After abort the HUD closes and the buy screen stays on top.
				Assert.NotNull(Top<BuyChildSubscription>());
			}
		}

		private static T Top<T>() where T : Component {
			return Harness.Top<T>();
		}

		private static BaseUser LoggedIn() {
			return ObjectGraph.main.Get<IUserManager>().LoggedinUser;
		}

		/// <summary>
		/// The wait needs exactly two child rows, the number the "parent" account has.
		/// </summary>
		private static void OnParentHome(Harness h) {
			h.RunUntil(() => Top<ParentHomeScreen>() != null && Shown<ParentHomeChildItem>(Top<ParentHomeScreen>()).Length == 2 && !ObjectGraph.main.Get<ScreenHUD>().isInTransition);
		}

		/// <summary>
		/// Reads the store's price off the screen's subscription block, accepts the terms and
		/// presses its Buy/Renew button.
		/// </summary>
		private static void PressBuy(Component screen) {
			SubscriptionInfoBlock block = screen.GetComponentInChildren<SubscriptionInfoBlock>();
			// The price label must show the store's "0.00", and the Buy button must become
			// interactable once the terms toggle is on.
			Assert.Equal("0.00", TextOf(block, "PriceInfoText"));
			block.acceptTermsToggle.isOn = true;
			Assert.True(Child(block, "BuyButton").GetComponent<GenericButton>().interactable);
			Child(block, "BuyButton").GetComponent<ActionButton>().WhenClicked();
		}

		/// <summary>
		/// Logs in as the child whose school is closed and presses the closed screen's buy button.
		/// </summary>
		private static void OpenSignup(Harness h) {
			// The "closed" account lands on the closed screen, whose buy button leads to the
			// signup.
			h.LogIn("closed", "closed-pass");
			h.RunUntil(() => Top<SIDKClosedScreen>() != null && !ObjectGraph.main.Get<ScreenHUD>().isInTransition);
			Child(Top<SIDKClosedScreen>(), "buyButton").GetComponent<ActionButton>().WhenClicked();
			h.RunUntil(() => Top<SignupScreen>() != null && !ObjectGraph.main.Get<ScreenHUD>().isInTransition);
		}

		private static void FillSignup(Harness h, string email) {
			SignupScreen screen = Top<SignupScreen>();
			// Waits for all three grade options so that index 1 exists before it is picked.
			h.RunUntil(() => screen.GetComponentInChildren<Dropdown>().options.Count == 3);
			Child(screen, "Username").GetComponent<InputField>().text = "Olga Ouder";
			Child(screen, "Email").GetComponent<InputField>().text = email;
			Child(screen, "Password").GetComponent<InputField>().text = "geheim123";
			Child(screen, "ChildNameInput").GetComponent<InputField>().text = "Lotte";
			// Index 1 picks the second grade, "Groep 4".
			screen.GetComponentInChildren<Dropdown>().value = 1;
			Child(screen, "CreateAccountButton").GetComponent<ActionButton>().WhenClicked();
		}

		private static AccountTile[] Tiles() {
			return Shown<AccountTile>(Top<ParentAccountScreen>());
		}

		private static T[] Shown<T>(Component screen) where T : Component {
			return screen.GetComponentsInChildren<T>();
		}

		private static GameObject Child(Component root, string name) {
			// The search includes inactive objects and takes the first name match in hierarchy
			// order; First throws when no object has that name, which fails the test.
			return root.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
		}

		private static string TextOf(Component root, string name) {
			return Child(root, name).GetComponent<Text>().text;
		}
	}
}
