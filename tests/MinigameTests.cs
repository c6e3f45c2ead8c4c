/*
 * Plays the catapult and lane-chooser minigames and checks which answers get recorded, the colours
 * of answer texts, coins and the move to the next question. Catapult shots are made by calling the
 * screen's Shoot and sending the target a collision from a tagged projectile object, once the
 * scene is Ready. The lane chooser is steered with simulated arrow keys and polled until the
 * runner reaches each lane.
 */
using System.Linq;
using UnityEngine;
using Xunit;

using Fenremex.App.Catapult;
using Fenremex.App.Mission;
using Fenremex.App.ThreeWayQ;
using Fenremex.App.UI;
using Fenremex.Server;
using Fenremex.Start;

namespace Fenremex.Tests {

	public class MinigameTests {
		/// <summary>
		/// A two-answer choice question whose second answer, '4', is correct; its q2 copy differs
		/// only in id.
		/// </summary>
		private const string CansQuestion = "{'id': 'q1', 'question_type': 'select', 'display_type': 'catapult_cans', 'answer_type': 'MultipleChoice',"
			+ " 'can_display_question_text': true, 'question': 'Wat is 12 : 3?',"
			+ " 'answers': [{'id': 'a1', 'answer': '3', 'is_correct': false}, {'id': 'a2', 'answer': '4', 'is_correct': true}]}";

		/// <summary>
		/// The answer text turns Green on the right target and Red on a wrongly hit one.
		/// </summary>
		private static readonly Color32 Red = new Color32(243, 112, 112, 255);
		private static readonly Color32 Green = new Color32(184, 233, 134, 255);

		[Fact]
		public void CatapultHitOnTheRightCanAnswersRightAndOnAWrongOneWrong() {
			using (Harness h = new Harness().Boot()) {
				Questions q = new Questions(h, CansQuestion, CansQuestion.Replace("'q1'", "'q2'"));
				q.Show("q1");
				CanCatapultTarget[] cans = Cans(h);
				Assert.Equal(new[] { "3", "4" }, cans.Select(c => c.answerText.text));
				Hit(h, cans[1]);
				q.AssertAnswered("q1", true);
				Assert.Equal(Green, (Color32)cans[1].answerText.color);

				q.Show("q2");
				cans = Cans(h);
				Hit(h, cans[0]);
				q.AssertAnswered("q2", false);
				Assert.Equal(CatapultGameState.Done, CatapultScreen.currentGameState);
				// A wrong hit ends the game and still marks the right can Green.
				Assert.Equal(Red, (Color32)cans[0].answerText.color);
				Assert.Equal(Green, (Color32)cans[1].answerText.color);
			}
		}

		[Fact]
		public void CatapultGivesAShotForEachRightAnswerOfAQuestion() {
			using (Harness h = new Harness().Boot()) {
				Questions q = new Questions(h, "{'id': 'q1', 'question_type': 'multiselect', 'display_type': 'catapult_boards', 'answer_type': 'MultipleChoice',"
					+ " 'can_display_question_text': true, 'question': 'Welke sommen zijn 4?',"
					+ " 'answers': [{'id': 'b1', 'answer': '8 : 2', 'is_correct': true}, {'id': 'b2', 'answer': '12 : 3', 'is_correct': true},"
					+ " {'id': 'b3', 'answer': '10 : 5', 'is_correct': false}]}");
				q.Show("q1");
				Hit(h, Boards(h)[0]);
				// Two of three answers are right, so one hit on a right board records nothing yet;
				// the second records q1 as right.
				Assert.DoesNotContain(q.Answers, a => a.question_id == "q1");
				Hit(h, Boards(h)[1]);
				q.AssertAnswered("q1", true);
			}
		}

		[Fact]
		public void ALaneChooserAfterAMissionsQuestionIsSteeredToItsEndAndItsCoinsAreCollected() {
			using (Harness h = new Harness().Boot()) {
				Store store = h.Server.Store;
				// Turned on before playing, so the lane chooser follows m5's first question and
				// its did-you-know.
				store.Missions["m5"].lane_chooser = true;
				QuestionScreensWorkflow screens = MissionTests.Play(h, "Missie 2");
				Session session = Session.Find(store, StudentHomeTests.Kid(h), "m5");
				MissionTests.Answer(h, screens, "m5-q1", true);
				MissionTests.NextOnDidYouKnow(h, screens, "De klemtoon ligt vaak op de eerste lettergreep.");

				ThreeWayQPlayerManager player = null;
				h.RunUntil(() => (player = GameObject.Find("ThreeWayQScene")?.GetComponentInChildren<ThreeWayQPlayerManager>()) != null);
				// Left to x -6, then right back to 0; each step waits for the runner to arrive.
				Steer(h, player, KeyCode.LeftArrow, -6f);
				Steer(h, player, KeyCode.RightArrow, 0f);
				// Coins are counted after steering, and the wait for the lane chooser's end may
				// take up to 60 seconds.
				int coinsBefore = session.user.total_coins;
				h.RunUntil(() => session.laneChooserTokenUsed, 60);

				Assert.True(player.IsLevelEnding);
				Assert.False(player.IsFalling);
				Assert.Equal(MinigameScenes.Coins, player.CoinsCollected);
				Assert.Equal(coinsBefore + MinigameScenes.Coins, session.user.total_coins);

				// The continue button on the lane switcher's veil moves on to m5's second
				// question.
				Transform veil = screens.laneSwitcherScreen.Resolve<Transform>().GetComponentInChildren<VeilAndButtonManager>().transform;
				veil.Find("continue").GetComponent<ActionButton>().WhenClicked();
				h.RunUntil(() => MissionTests.Shown(screens) == "m5-q2");
				Assert.Empty(FrameLoop.Exceptions);
			}
		}

		/// <summary>
		/// Presses the arrow key and waits until the runner has moved over to that lane.
		/// </summary>
		private static void Steer(Harness h, ThreeWayQPlayerManager player, KeyCode key, float x) {
			Input.SimulateKeyDown(key);
			// Exact float equality, so the runner must settle precisely on the given x.
			h.RunUntil(() => player.Fenremex.transform.position.x == x);
		}

		/// <summary>
		/// The targets of the catapult scene, once a question has been laid out on them.
		/// </summary>
		private static CanCatapultTarget[] Cans(Harness h) {
			return Targets<CanCatapultTarget>(h);
		}

		private static BoardCatapultTarget[] Boards(Harness h) {
			return Targets<BoardCatapultTarget>(h);
		}

		private static T[] Targets<T>(Harness h) where T : CatapultTarget {
			// The targets exist only after layout, so this waits for the scene and the static
			// Ready state before collecting them.
			h.RunUntil(() => GameObject.Find("CatapultScene") != null && CatapultScreen.currentGameState == CatapultGameState.Ready);
			return GameObject.Find("CatapultScene").GetComponentsInChildren<T>();
		}

		/// <summary>
		/// A shot that lands on the target: the screen is told of the shot as the player's release
		/// tells it, and the physics tells the target of the projectile's contact.
		/// </summary>
		private static void Hit(Harness h, CatapultTarget target) {
			GameObject.Find("CatapultScene").GetComponentInChildren<CatapultScreen>().Shoot();
			// A bare object tagged Projectile with a box collider, so the target's collision
			// handler sees a projectile contact at the target's own position.
			GameObject projectile = new GameObject("Projectile") { tag = "Projectile" };
			Collider collider = projectile.AddComponent<BoxCollider>();
			target.gameObject.SendMessage("OnCollisionEnter", new Collision(collider, new[] { new ContactPoint(target.transform.position) }));
			h.RunUntil(() => true);
		}
	}
}
