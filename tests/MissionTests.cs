/*
 * Drives whole missions through the booted Harness the way a child would play them. Start opens a
 * mission from the home and presses its start button. Play and Answer wait until the fallback
 * question screen shows a given question id, then press its right or wrong button, and
 * NextOnDidYouKnow waits for a fact and moves on. Every step polls with RunUntil because screens
 * are built and animated over several frames. The tests then read the end screen, the navigation
 * stack and the server's store.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using Fenremex.App.LevelUp;
using Fenremex.App.Mission;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.Network;

namespace Fenremex.Tests {

	public class MissionTests {

		[Fact]
		public void PlayingAMissionRightAndWrongEndsWithTheCoinsAndXpTheServerGave() {
			using (Harness h = new Harness().Boot()) {
				QuestionScreensWorkflow screens = Play(h, "Missie 2");

				// Mission m5 is answered wrong, wrong, right, with a did-you-know fact after the
				// first and third questions; the end screen and the store are then checked against
				// fixed numbers.
				Answer(h, screens, "m5-q1", false);
				NextOnDidYouKnow(h, screens, "De klemtoon ligt vaak op de eerste lettergreep.");
				Answer(h, screens, "m5-q2", false);
				Answer(h, screens, "m5-q3", true);
				NextOnDidYouKnow(h, screens, "Bij konijn ligt de klemtoon op de laatste lettergreep.");

				MissionEndscreenManager end = null;
				// The assignment inside the condition keeps the manager from the poll that
				// succeeded, so it can be used after the wait, which lasts while Resolve still
				// gives null.
				h.RunUntil(() => (end = screens.endScreen.Resolve<MissionEndscreenManager>()) != null);
				Transform xp = end.transform.Find("xpShield");
				// The text is polled rather than read once, because the shield becomes active and
				// its score text is set over several frames.
				h.RunUntil(() => xp.gameObject.activeSelf && xp.GetComponent<MissionEndscreenXPManager>().TextXPAnimated.TextScore.text == "+20");
				Assert.Equal("3", xp.GetComponent<MissionEndscreenXPManager>().CurrentLevelNumber.text);
				Transform coins = end.transform.Find("coins");
				h.RunUntil(() => coins.gameObject.activeSelf && coins.GetComponent<UpdateScoreAnimatedHelper>().TextScore.text == "+15");
				h.RunUntil(() => coins.GetComponentsInChildren<RichMessageScript>().Length == 1);
				h.RunUntil(() => screens.levelUpScreen.Resolve<LevelUp>() != null && screens.levelUpScreen.Resolve<LevelUp>().levelTxt.text == "3");
				Transform next = end.transform.Find("nextMission");
				h.RunUntil(() => next.gameObject.activeSelf);
				Assert.Equal("Level 1", StudentHomeTests.Label(next.Find("nextMissionButton"), "missionLabel"));

				Fenremex.Server.User kid = StudentHomeTests.Kid(h);
				// The expected totals are written as sums: 175 coins and 200 XP in the store.
				// Meanwhile the end screen above shows +15 coins and the header shows 15.
				Assert.Equal(150 + 5 + 10 + 10, kid.total_coins);
				Assert.Equal(180 + 20, kid.total_xp);
				Assert.Contains("m5", kid.completed);
				Assert.Equal("15", StudentHomeTests.Label(StudentHomeTests.Top().Resolve<MissionHeader>(), "coinAmount"));
			}
		}

		[Fact]
		public void TheSuggestedMissionStartsInTheSamePlayer() {
			using (Harness h = new Harness().Boot()) {
				QuestionScreensWorkflow screens = Play(h, "Missie 2");
				Answer(h, screens, "m5-q1", true);
				NextOnDidYouKnow(h, screens, "De klemtoon ligt vaak op de eerste lettergreep.");
				Answer(h, screens, "m5-q2", true);
				Answer(h, screens, "m5-q3", true);
				NextOnDidYouKnow(h, screens, "Bij konijn ligt de klemtoon op de laatste lettergreep.");
				Transform next = null;
				// The first check keeps Find from running on an end screen that is not built yet;
				// the assignment keeps the nextMission transform from the successful poll.
				h.RunUntil(() => screens.endScreen.Resolve<MissionEndscreenManager>() != null
					&& (next = screens.endScreen.Resolve<MissionEndscreenManager>().transform.Find("nextMission")).gameObject.activeSelf);

				// Three things show that the suggested mission started in place: the text-answer
				// screen of this same workflow becomes active, the store holds a session for m1,
				// and Top still resolves to the same workflow instance.
				next.Find("nextMissionButton").GetComponent<MissionItem>().WhenClicked();
				ScreenBuilder textScreen = screens.basicTextAnswerQuestionScreen;
				h.RunUntil(() => textScreen.Resolve<Transform>() != null && textScreen.Resolve<Transform>().gameObject.activeInHierarchy);
				Assert.NotNull(Fenremex.Server.Session.Find(h.Server.Store, StudentHomeTests.Kid(h), "m1"));
				Assert.Same(screens, StudentHomeTests.Top().Resolve<QuestionScreensWorkflow>());
			}
		}

		[Fact]
		public void ClosingAMissionReturnsToItsStartScreen() {
			using (Harness h = new Harness().Boot()) {
				QuestionScreensWorkflow screens = Play(h, "Missie 2");
				Answer(h, screens, "m5-q1", true);
				NextOnDidYouKnow(h, screens, "De klemtoon ligt vaak op de eerste lettergreep.");
				h.RunUntil(() => Shown(screens) == "m5-q2");

				StudentHomeTests.Top().Resolve<MissionHeader>().transform.Find("closeFrame/closeButton").GetComponent<CommandButton>().WhenClicked();
				// screens is never reassigned in this test, so this part of the condition can only
				// turn true through how the workflow's type compares with null once the mission is
				// closed.
				h.RunUntil(() => StudentHomeTests.Top().Resolve<MissionStartScreen>() != null && screens == null);
			}
		}

		[Fact]
		public void StoppingAFailedStartAbortsTheMission() {
			using (Harness h = new Harness().Boot()) {
				MissionStartScreen start = StudentHomeTests.OpenMission(h, "Taal", "Missie 2");
				// m5 is locked in the store after its start screen is already open, so pressing
				// start fails and the error panel comes up.
				h.Server.Store.Missions["m5"].locked = true;
				start.transform.Find("startButton").GetComponent<ActionButton>().WhenClicked();
				h.RunUntil(() => StudentHomeTests.Top().Resolve<MissionPlayer>() != null);

				// Inactive children are included in the search because the error panel may still
				// be hidden when it is looked up.
				ErrorMessagePanel error = ((Component)ObjectGraph.main.Get<IScreenHUD_UI>()).GetComponentInChildren<ErrorMessagePanel>(true);
				ActionButton stop = error.GetComponentsInChildren<ActionButton>(true).First(b => b.name == "abort");
				h.RunUntil(() => error.GetComponent<Animator>().GetInteger("State") == 1 && stop.gameObject.activeInHierarchy);
				stop.WhenClicked();
				h.RunUntil(() => StudentHomeTests.Top().Resolve<MissionStartScreen>() != null);
			}
		}

		/// <summary>
		/// Opens the mission of that level in Taal and presses Play; the first question is shown.
		/// </summary>
		internal static QuestionScreensWorkflow Play(Harness h, string level) {
			QuestionScreensWorkflow screens = Start(h, "Taal", level);
			// Shown gives an id only once the fallback screen is active and its correctAnswer
			// button is interactable, so Play returns with the first question ready to answer.
			h.RunUntil(() => Shown(screens) != null);
			return screens;
		}

		/// <summary>
		/// Opens the mission of that level in the subject and presses Play; the mission player is
		/// shown.
		/// </summary>
		internal static QuestionScreensWorkflow Start(Harness h, string subject, string level) {
			MissionStartScreen start = StudentHomeTests.OpenMission(h, subject, level);
			start.transform.Find("startButton").GetComponent<ActionButton>().WhenClicked();
			QuestionScreensWorkflow screens = null;
			// The workflow is resolved from the top of the navigation stack, which gives null
			// until the mission player has been pushed.
			h.RunUntil(() => (screens = StudentHomeTests.Top().Resolve<QuestionScreensWorkflow>()) != null);
			return screens;
		}

		/// <summary>
		/// The id of the question on the fallback screen, when that screen is on display.
		/// </summary>
		internal static string Shown(QuestionScreensWorkflow screens) {
			DefaultQuestionScreen screen = screens.defaultQuestionScreen.Resolve<DefaultQuestionScreen>();
			// Null means no question is ready: the screen is unbuilt, inactive, or its
			// correctAnswer button is not yet interactable. Callers waiting on an id therefore
			// never press too early.
			if (screen == null || !screen.gameObject.activeInHierarchy || !Interactable(screens.defaultQuestionScreen, "correctAnswer")) return null;
			string text = screen.GetComponentsInChildren<FenremexText>().First(t => t.name == "Text").text;
			// The id is the text from index 3 up to the first colon. For a text such as "#1 m5-q2:
			// ..." that is "m5-q2". If the first colon comes before index 3, or there is none, the
			// length is negative and Substring throws.
			return text.Substring(3, text.IndexOf(':') - 3);
		}

		internal static void Answer(Harness h, QuestionScreensWorkflow screens, string questionId, bool correct) {
			// Waiting for this exact id before pressing keeps a press from landing on the previous
			// question while the next one is still being set up.
			h.RunUntil(() => Shown(screens) == questionId);
			Press(screens.defaultQuestionScreen, correct ? "correctAnswer" : "incorrectAnswer");
		}

		/// <summary>
		/// Waits for the did-you-know panel to show that fact with its next button enabled, and
		/// presses it.
		/// </summary>
		internal static void NextOnDidYouKnow(Harness h, QuestionScreensWorkflow screens, string fact) {
			Transform panel = screens.didYouKnowScreen.Resolve<Transform>();
			// The panel is resolved once, before the wait, so the did-you-know screen must already
			// be built; only its text and button state are polled.
			h.RunUntil(() => panel.Find("DidYouKnow/secTopTextAndAudio/Text").GetComponent<FenremexText>().text == fact && Interactable(screens.didYouKnowScreen, "btnDefault"));
			Press(screens.didYouKnowScreen, "btnDefault");
		}

		private static bool Interactable(ScreenBuilder screen, string button) {
			Transform root = screen.Resolve<Transform>();
			// Returns false instead of throwing when the screen is not built, which lets it be
			// used inside RunUntil conditions.
			return root != null && root.GetComponentsInChildren<GenericButton>().Any(b => b.name == button && b.interactable);
		}

		private static void Press(ScreenBuilder screen, string button) {
			// Unlike Interactable, this neither waits nor checks state: the screen must be built
			// and hold an ActionButton with that name, or First throws.
			screen.Resolve<Transform>().GetComponentsInChildren<ActionButton>().First(b => b.name == button).WhenClicked();
		}
	}
}
