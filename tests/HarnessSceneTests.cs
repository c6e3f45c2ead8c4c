/*
 * Builds single component scenes by name on a harness that is never booted, so only its server,
 * run folder and reset frame loop are in place, then checks what each scene shows. The button
 * labels are read after one frame, while the SQLite listing and the room-item navigator are polled
 * for. The click handlers are then called directly and their effects asserted at once, without
 * stepping frames.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

using Fenremex.App.LiveBattle;
using Fenremex.Start;
using Fenremex.TDD;
using Fenremex.TDD.UX;

namespace Fenremex.Tests {

	/// <summary>
	/// The maker's own harness scenes, each built as the start program builds it: TDDInitializer
	/// with the default launch config, then the harness object.
	/// </summary>
	public class HarnessSceneTests {

		[Fact]
		public void TheActionButtonSceneLabelsItsButtons() {
			using (new Harness()) {
				GameObject harness = ComponentScene.Build("ux_ActionButton");
				// The labels are asserted after exactly one frame, so each must already be set
				// during the scene's first step.
				FrameLoop.Step();
				Assert.Equal("Continue", Label(harness, "actionButton_default"));
				Assert.Equal("Login", Label(harness, "actionButton_primary"));
				Assert.Equal("About Fenremex", Label(harness, "label"));
			}
		}

		[Fact]
		public void TheSQLiteSceneListsItsUsersAndAddsAndRemovesItsTestUser() {
			using (Harness h = new Harness()) {
				GameObject harness = ComponentScene.Build("ux_SQLiteExample");
				ux_SQLiteExample example = harness.GetComponent<ux_SQLiteExample>();
				Text label = example.addRemoveButton.GetComponentInChildren<Text>();
				h.RunUntil(() => example.savedEntriesText.text.StartsWith("SavedUsers: Entries "));
				Assert.DoesNotContain("user_id=20,", example.savedEntriesText.text);

				// The first click adds the user with id 20 and flips the button to remove; the
				// second click undoes both.
				example.addRemoveButton.OnPointerClick(new PointerEventData(EventSystem.current));
				Assert.Contains("user_id=20,", example.savedEntriesText.text);
				Assert.Equal("remove", label.text);

				example.addRemoveButton.OnPointerClick(new PointerEventData(EventSystem.current));
				Assert.DoesNotContain("user_id=20,", example.savedEntriesText.text);
				Assert.Equal("add", label.text);
			}
		}

		[Fact]
		public void TheRoomItemSceneLoadsItsCasesAndStepsToTheSecond() {
			using (Harness h = new Harness()) {
				GameObject scene = ComponentScene.Build("ux_LiveBattleRoomItem");
				TestCaseNavigator navigator = null;
				// The navigator is captured inside the predicate, so the wait ends with it set
				// rather than null.
				h.RunUntil(() => (navigator = scene.GetComponentInChildren<TestCaseNavigator>()) != null);
				Text title = navigator.transform.Find("title").GetComponent<Text>();
				Text coins = scene.GetComponentInChildren<LiveBattleRoomItem>().transform.Find("CoinsNumber").GetComponent<Text>();
				Assert.Equal("Open room", title.text);
				Assert.Equal("10", coins.text);
				Assert.False(navigator.previousButton.activeSelf);

				// There are two cases, so stepping to the second hides next and shows previous,
				// with the view updated at once.
				navigator.WhenNextClicked();
				Assert.Equal("Full room", title.text);
				Assert.Equal("20", coins.text);
				Assert.False(navigator.nextButton.activeSelf);
				Assert.True(navigator.previousButton.activeSelf);
			}
		}

		static string Label(GameObject harness, string button) {
			return harness.transform.Find(button + "/text").GetComponent<Text>().text;
		}
	}
}
