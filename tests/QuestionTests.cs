/*
 * Plays each question type through the real mission player. Questions stores the given JSON as
 * mission q, adds it to the trainer of m1 and opens it under Rekenen. It then follows the bus,
 * recording each shown question id and each answer the player receives. Tests call Show to wait
 * for a question, use Tap, Drag or Shown to work its screen as a pointer would, and call
 * AssertAnswered to check that exactly one answer with the expected correctness arrived. Console
 * output is copied into a log, so errors logged by question code fail a test even when the answer
 * is right.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

using Fenremex.App;
using Fenremex.App.Calculator;
using Fenremex.App.Mission;
using Fenremex.App.Question;
using Fenremex.App.QuestionType_Choice;
using Fenremex.App.QuestionType_ColoringPicture;
using Fenremex.App.QuestionType_DragnDrop;
using Fenremex.App.QuestionType_ExtremeMultiSelect;
using Fenremex.App.QuestionType_Highlight;
using Fenremex.App.QuestionType_Memory;
using Fenremex.App.QuestionType_Open;
using Fenremex.App.QuestionType_Puzzle;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.Server;
using SimpleJson;

namespace Fenremex.Tests {

	public class QuestionTests {

		[Fact]
		public void UnknownTypeAnswersWithTheFallbackButtons() {
			using (Harness h = new Harness().Boot()) {
				// An unknown question_type falls back to the default screen, whose right and wrong
				// buttons MissionTests.Answer presses.
				Questions q = new Questions(h,
					"{'id': 'q1', 'question_type': 'mystery', 'display_type': 'default', 'answer_type': 'MultipleChoice', 'question': '?'}",
					"{'id': 'q2', 'question_type': 'mystery', 'display_type': 'default', 'answer_type': 'MultipleChoice', 'question': '?'}");
				MissionTests.Answer(h, q.Workflow, "q1", true);
				q.AssertAnswered("q1", true);
				MissionTests.Answer(h, q.Workflow, "q2", false);
				q.AssertAnswered("q2", false);
			}
		}

		[Fact]
		public void TextChoiceAnswersOnceAsManyAsAreCorrectArePicked() {
			using (Harness h = new Harness().Boot()) {
				Questions q = new Questions(h,
					"{'id': 'q1', 'question_type': 'select', 'display_type': 'default', 'answer_type': 'MultipleChoice',"
					+ " 'can_display_question_text': true, 'question': 'Wat is 12 : 3?', 'image_url': '/img/appels.png',"
					+ " 'answers': [{'id': 'a1', 'answer': '4', 'is_correct': true}, {'id': 'a2', 'answer': '3', 'is_correct': false}]}",
					"{'id': 'q2', 'question_type': 'multiselect', 'display_type': 'default', 'answer_type': 'MultipleChoice',"
					+ " 'can_display_question_text': true, 'question': 'Welke sommen zijn 4?',"
					+ " 'answers': [{'id': 'b1', 'answer': '8 : 2', 'is_correct': true}, {'id': 'b2', 'answer': '12 : 3', 'is_correct': true},"
					+ " {'id': 'b3', 'answer': '10 : 5', 'is_correct': false}]}");
				q.Show("q1");
				// A double tap moves the image under an ImageZoomHolder; a second double tap puts
				// it back under parentLayoutElement.
				QuestionImage picture = q.Shown<QuestionImage>(i => true);
				DoubleTap(picture);
				Assert.NotNull(picture.image.transform.parent.GetComponent<Fenremex.Start.ImageZoomHolder>());
				DoubleTap(picture);
				Assert.Same(picture.parentLayoutElement.transform, picture.image.transform.parent);
				q.Tap<ChoiceAnswer>(a => a.model.text == "4");
				q.AssertAnswered("q1", true);

				q.Show("q2");
				// Tapping 10 : 5 twice selects and then deselects it. After 8 : 2 is tapped, only
				// one choice is picked while two answers are correct, so nothing is sent yet.
				q.Tap<ChoiceAnswer>(a => a.model.text == "10 : 5");
				q.Tap<ChoiceAnswer>(a => a.model.text == "10 : 5");
				q.Tap<ChoiceAnswer>(a => a.model.text == "8 : 2");
				Assert.DoesNotContain(q.Answers, a => a.question_id == "q2");
				// This second pick brings the count to two, the number of correct answers, so the
				// answer is sent; it is wrong because 10 : 5 is among the picks.
				q.Tap<ChoiceAnswer>(a => a.model.text == "10 : 5");
				q.AssertAnswered("q2", false);
			}
		}

		private static void DoubleTap(IPointerClickHandler target) {
			target.OnPointerClick(new PointerEventData(EventSystem.current));
			target.OnPointerClick(new PointerEventData(EventSystem.current));
		}

		[Fact]
		public void PictureChoiceAnswersWithImageAndColourTiles() {
			using (Harness h = new Harness().Boot()) {
				Questions q = new Questions(h,
					"{'id': 'q1', 'question_type': 'textquestionimageanswerselect', 'display_type': 'default', 'answer_type': 'MultipleChoice',"
					+ " 'can_display_question_text': true, 'question': 'Welke taart is in vieren gedeeld?',"
					+ " 'answers': [{'id': 'a1', 'answer': '', 'image_url': '/img/taart-4.png', 'is_correct': true},"
					+ " {'id': 'a2', 'answer': '', 'image_url': '/img/taart-3.png', 'is_correct': false}]}",
					"{'id': 'q2', 'question_type': 'imagequestionimageanswerselect', 'display_type': 'default', 'answer_type': 'MultipleChoice',"
					+ " 'can_display_question_text': true, 'question': 'Welke kleur heeft de lucht?',"
					+ " 'answers': [{'id': 'b1', 'answer': 'blauw', 'background_color': '#0000ff', 'foreground_color': '#ffffff', 'is_correct': true},"
					+ " {'id': 'b2', 'answer': 'rood', 'background_color': '#ff0000', 'foreground_color': '#ffffff', 'is_correct': false}]}");
				q.Show("q1");
				ChoiceAnswer right = q.Shown<ChoiceAnswer>(a => a.model.id == "a1");
				// The image answer must have a sprite loaded in its ImageAnswerButton before it is
				// tapped.
				Assert.NotNull(right.GetComponentInChildren<ImageAnswerButton>().image.sprite);
				q.Tap<ChoiceAnswer>(a => a.model.id == "a1");
				q.AssertAnswered("q1", true);

				q.Show("q2");
				// The colour tiles of q2 are tapped by id; b2 is the incorrect one.
				q.Tap<ChoiceAnswer>(a => a.model.id == "b2");
				q.AssertAnswered("q2", false);
			}
		}

		[Fact]
		public void OpenAnswerIsCheckedAgainstEveryListedAnswerAndShowsThePreferredOne() {
			using (Harness h = new Harness().Boot()) {
				Questions q = new Questions(h,
					"{'id': 'q1', 'question_type': 'open', 'display_type': 'default', 'answer_type': 'OpenAnswer',"
					+ " 'can_display_question_text': true, 'question': 'Hoeveel is 15 : 3?',"
					+ " 'answers': [{'id': 'a1', 'answer': '5', 'is_correct': true, 'is_preferred': true}]}",
					// Another type the open screen shows, sent with no preferred answer.
					"{'id': 'q2', 'question_type': 'textorimagequestiontextansweropen', 'display_type': 'default', 'answer_type': 'OpenAnswer',"
					+ " 'can_display_question_text': true, 'question': 'Hoeveel is 10 : 2?',"
					+ " 'answers': [{'id': 'b1', 'answer': '5', 'is_correct': true}, {'id': 'b2', 'answer': 'vijf', 'is_correct': true}]}");
				q.Show("q1");
				OpenAnswerPanel panel = q.Shown<OpenAnswerPanel>(p => true);
				// q1's only answer is 5, and its input uses the number pad.
				Assert.Equal(TouchScreenKeyboardType.NumberPad, panel.answerInput.keyboardType);
				panel.answerInput.text = "7";
				// Setting the text alone sends nothing; OnUserAnswered is called with it as the
				// input would call it on submit. A wrong answer reveals the preferred answer, 5.
				panel.OnUserAnswered(panel.answerInput.text);
				q.AssertAnswered("q1", false);
				Assert.True(panel.preferredAnswerGO.activeSelf);
				Assert.Equal("5", panel.preferredAnswer.text);

				q.Show("q2");
				// Moving to q2 hides the preferred answer again. q2 arrives with no preferred
				// flag, and Preprocess marks its first correct answer, 5, as preferred.
				Assert.False(panel.preferredAnswerGO.activeSelf);
				panel.answerInput.text = " Vijf ";
				// " Vijf " differs from the listed vijf in case and surrounding spaces, yet it
				// counts as right. The panel still shows the preferred 5, not the answer that
				// matched.
				panel.OnUserAnswered(panel.answerInput.text);
				q.AssertAnswered("q2", true);
				Assert.Equal("5", panel.preferredAnswer.text);
			}
		}

		[Fact]
		public void CalculatorSumsAreTypedOnTheKeypadAndComparedExactly() {
			using (Harness h = new Harness().Boot()) {
				Questions q = new Questions(h,
					"{'id': 'q1', 'question_type': 'open', 'display_type': 'default', 'answer_type': 'AdaptiveAnswer',"
					+ " 'can_display_question_text': true, 'question': '1/2 + 1/4',"
					+ " 'answers': [{'id': 'a1', 'answer': '3/4', 'is_correct': true, 'is_preferred': true}]}",
					"{'id': 'q2', 'question_type': 'imagequestionnumberansweropen', 'display_type': 'calculator', 'answer_type': 'OpenAnswer',"
					+ " 'can_display_question_text': true, 'question': '18 : 3',"
					+ " 'answers': [{'id': 'b1', 'answer': '6', 'is_correct': true}]}");
				q.Show("q1");
				// The fraction sum opens the division input with its whole-number field hidden.
				Assert.False(q.Shown<DivisionAnswerInputController>(c => true).transform.Find("leftWhole/inputField_left").gameObject.activeInHierarchy);
				// 1 is typed and cleared, then 3 goes in. The bottom field is focused through its
				// OnPointerDown and gets 4, so the confirmed answer is 3/4.
				q.Tap<ActionButton>(b => b.name == "btn_1");
				q.Tap<ActionButton>(b => b.name == "btn_clear");
				q.Tap<ActionButton>(b => b.name == "btn_3");
				q.Shown<nonTypingInputField>(f => f.name == "inputField_bottom").OnPointerDown(null);
				q.Tap<ActionButton>(b => b.name == "btn_4");
				q.Tap<CalculatorConfirmButton>(b => true);
				q.AssertAnswered("q1", true);

				q.Show("q2");
				q.Tap<ActionButton>(b => b.name == "btn_1");
				// The comma button types a comma, so the answer reads 1,6; it is compared exactly
				// with 6 and is wrong.
				q.Tap<ActionButton>(b => b.name == "btn_comma");
				q.Tap<ActionButton>(b => b.name == "btn_6");
				Assert.Equal("1,6", q.Shown<StandardAnswerInputController>(c => true).GetAnswer());
				q.Tap<CalculatorConfirmButton>(b => true);
				q.AssertAnswered("q2", false);
			}
		}

		[Fact]
		public void DragAndDropAnswersOnceEveryTargetHoldsATile() {
			using (Harness h = new Harness().Boot()) {
				// m0 is displayed while m1 and m2 have can_display false. The answers reuse the
				// ids m1 and m2, so Drag(answerId, targetId) pairs tiles with targets by these
				// ids.
				string medias = " 'question_medias': [{'id': 'm0', 'image_url': '/img/mand.png', 'can_display': true, 'display_order': 0},"
					+ " {'id': 'm1', 'image_url': '/img/hond.png', 'can_display': false, 'display_order': 1},"
					+ " {'id': 'm2', 'image_url': '/img/kat.png', 'can_display': false, 'display_order': 2}],"
					+ " 'answers': [{'id': 'm1', 'answer': '', 'image_url': '/img/hond.png'}, {'id': 'm2', 'answer': '', 'image_url': '/img/kat.png'}]}";
				Questions q = new Questions(h,
					"{'id': 'q1', 'question_type': 'textquestiondraganddrop', 'display_type': 'default', 'answer_type': 'DragAndDrop',"
					+ " 'can_display_question_text': true, 'question': 'Sleep elk dier naar zijn plaatje.'," + medias,
					"{'id': 'q2', 'question_type': 'textquestiondraganddrop', 'display_type': 'default', 'answer_type': 'DragAndDrop',"
					+ " 'validate_matching_images': true, 'question': 'Sleep elk dier naar zijn plaatje.'," + medias);
				q.Show("q1");
				// A single filled target sends nothing. The answer goes out once both targets hold
				// a tile, and without validate_matching_images any placement is right.
				q.Drag("m1", "m1");
				Assert.DoesNotContain(q.Answers, a => a.question_id == "q1");
				q.Drag("m2", "m2");
				q.AssertAnswered("q1", true);

				q.Show("q2");
				// q2 sets validate_matching_images, so swapping the tiles makes the answer wrong.
				q.Drag("m1", "m2");
				q.Drag("m2", "m1");
				q.AssertAnswered("q2", false);
			}
		}

		[Fact]
		public void FillInTheBlanksAnswersOnCheckOnceEveryGapIsFilled() {
			using (Harness h = new Harness().Boot()) {
				string question = " 'question_type': 'fillintheblanks', 'display_type': 'default', 'answer_type': 'FillInTheBlanks',"
					+ " 'can_display_question_text': true, 'question': 'Sleep de woorden naar de goede plek.',"
					+ " 'exercise': 'Tien [gedeeld] door <b>twee</b> is [vijf].',"
					+ " 'answers': [{'id': 'a1', 'answer': 'keer', 'is_correct': false}, {'id': 'a2', 'answer': '', 'is_correct': false}]}";
				Questions q = new Questions(h, "{'id': 'q1'," + question, "{'id': 'q2'," + question, "{'id': 'q3'," + question);
				q.Show("q1");
				// Three tiles with a model must be shown, one for each word the test drags:
				// gedeeld, vijf and keer.
				Assert.Equal(3, h.App.mainStuff.target.GetComponentsInChildren<DragItem>().Count(d => d.model != null));
				// Each gap is a bracketed word of the exercise; the onto matcher picks the target
				// whose model text is that word.
				q.Drag(d => d.model.model.text == "vijf", d => d.model.drop_target && d.model.model.text == "vijf");
				q.Drag(d => d.model.model.text == "gedeeld", d => d.model.drop_target && d.model.model.text == "gedeeld");
				q.Tap<ActionButtonIcon>(b => b.name == "CheckButton");
				q.AssertAnswered("q1", true);

				q.Show("q2");
				// keer fills the gedeeld gap while the vijf gap stays empty, so Check sends
				// nothing. Once vijf is filled, Check sends a wrong answer.
				q.Drag(d => d.model.model.text == "keer", d => d.model.drop_target && d.model.model.text == "gedeeld");
				q.Tap<ActionButtonIcon>(b => b.name == "CheckButton");
				Assert.DoesNotContain(q.Answers, a => a.question_id == "q2");
				q.Drag(d => d.model.model.text == "vijf", d => d.model.drop_target && d.model.model.text == "vijf");
				q.Tap<ActionButtonIcon>(b => b.name == "CheckButton");
				q.AssertAnswered("q2", false);

				// A word taken out of a gap and dropped nowhere, then dropped on a filled gap, sends
				// that gap's word back to its place, not to the gap it was first taken from.
				q.Show("q3");
				// word builds a tile matcher for a given text.
				Func<string, Func<DragItem, bool>> word = text => d => d.model.model.text == text;
				q.Drag(word("keer"), d => d.model.drop_target && d.model.model.text == "gedeeld");
				// The cast picks the IDropHandler overload, so the tile is let go over nothing.
				q.Drag(word("keer"), (IDropHandler)null);
				q.Drag(word("gedeeld"), d => d.model.drop_target && d.model.model.text == "gedeeld");
				q.Drag(word("vijf"), d => d.model.drop_target && d.model.model.text == "vijf");
				q.Drag(word("keer"), q.Shown(word("vijf")));
				// Dropping vijf on keer, which now sits in the vijf gap, sends keer away the same
				// way. That leaves gedeeld and vijf in their own gaps, so Check finds the answer
				// right.
				q.Drag(word("vijf"), q.Shown(word("keer")));
				q.Tap<ActionButtonIcon>(b => b.name == "CheckButton");
				q.AssertAnswered("q3", true);
			}
		}

		[Fact]
		public void HighlightAnswersOnCheckWithTheWordsAndPenColours() {
			using (Harness h = new Harness().Boot()) {
				string question = " 'question_type': 'highlight', 'display_type': 'default', 'answer_type': 'Highlight',"
					+ " 'can_display_question_text': true, 'question': 'Kleur de dieren.',"
					+ " 'exercise': 'De [grote hond|pink] blaft naar de [kat|yellow].'}";
				Questions q = new Questions(h, "{'id': 'q1'," + question, "{'id': 'q2'," + question);
				q.Show("q1");
				// The pens come in the order yellow, pink, not in the order the colours appear in
				// the exercise.
				Assert.Equal(new[] { "yellow", "pink" }, q.Shown<HighlightPensManager>(m => true).pens.Select(p => p.model.color_name));
				// A pen is chosen first, then a word is clicked. The bracketed phrase is split
				// into single words, and only hond is marked pink here.
				q.Tap<HighlightPen>(p => p.model.color_name == "pink");
				q.Shown<HighlightAnswerItem>(i => i.model.model.text == "hond").AnswerPartOnClick();
				q.Tap<HighlightPen>(p => p.model.color_name == "yellow");
				q.Shown<HighlightAnswerItem>(i => i.model.model.text == "kat").AnswerPartOnClick();
				q.Tap<ActionButtonIcon>(b => b.name == "CheckButton");
				q.AssertAnswered("q1", true);

				q.Show("q2");
				q.Tap<HighlightPen>(p => p.model.color_name == "yellow");
				// grote belongs to the pink phrase and is marked yellow, and kat is marked yellow
				// too; Check sends a wrong answer.
				q.Shown<HighlightAnswerItem>(i => i.model.model.text == "grote").AnswerPartOnClick();
				q.Shown<HighlightAnswerItem>(i => i.model.model.text == "kat").AnswerPartOnClick();
				q.Tap<ActionButtonIcon>(b => b.name == "CheckButton");
				q.AssertAnswered("q2", false);
			}
		}

		[Fact]
		public void MemoryAnswersOnceEveryPairIsFoundAndTurnsAWrongPairBack() {
			using (Harness h = new Harness().Boot()) {
				Questions q = new Questions(h, "{'id': 'q1', 'question_type': 'matching', 'display_type': 'default', 'answer_type': 'Matching',"
					+ " 'can_display_question_text': true, 'question': 'Zoek de paren.',"
					+ " 'matching_pairs': [{'pair_id': 1, 'first_media': {'id': 'p1a', 'text': 'twee', 'background_color': '#ffffff', 'foreground_color': '#000000'},"
					+ " 'second_media': {'id': 'p1b', 'image_url': '/img/twee.png'}},"
					+ " {'pair_id': 2, 'first_media': {'id': 'p2a', 'text': 'drie', 'background_color': '#ffffff', 'foreground_color': '#000000'},"
					+ " 'second_media': {'id': 'p2b', 'image_url': '/img/drie.png'}}]}");
				q.Show("q1");
				MemoryQuestionManager screen = q.Shown<MemoryQuestionManager>(m => true);
				// While clicksBlocker catches raycasts the cards cannot be tapped, so each wait
				// lets a reveal or turn-back finish before the next tap.
				h.RunUntil(() => !screen.clicksBlocker.raycastTarget);

				q.Tap<MemoryItem>(c => c.model.model.id == "p1a");
				// p1a and p2b belong to different pairs; after they turn back, nothing has been
				// sent.
				q.Tap<MemoryItem>(c => c.model.model.id == "p2b");
				h.RunUntil(() => !screen.clicksBlocker.raycastTarget);
				Assert.Empty(q.Answers);
				// The pairs are tapped in both orders, image first and text first; the answer is
				// sent once the last pair is found.
				foreach (string[] pair in new[] { new[] { "p2b", "p2a" }, new[] { "p1a", "p1b" } }) {
					q.Tap<MemoryItem>(c => c.model.model.id == pair[0]);
					q.Tap<MemoryItem>(c => c.model.model.id == pair[1]);
					h.RunUntil(() => !screen.clicksBlocker.raycastTarget);
				}
				q.AssertAnswered("q1", true);
			}
		}

		[Fact]
		public void PuzzleAnswersWhenThePiecesAreJoinedIntoOnePicture() {
			using (Harness h = new Harness().Boot()) {
				Questions q = new Questions(h, "{'id': 'q1', 'question_type': 'puzzle', 'display_type': 'default', 'answer_type': 'Puzzle',"
					+ " 'can_display_question_text': true, 'question': 'Maak de puzzel.', 'image_url': '/img/400x0/boerderij.png'}");
				q.Show("q1");
				PuzzleItem[] pieces = q.Shown<PuzzleGame>(g => true).GetComponentsInChildren<PuzzleItem>();
				// Positions are recorded right after the pieces are found, before the wait for the
				// unfreeze. The corner's offset from its recorded position is measured after that
				// wait.
				Dictionary<string, Vector2> home = pieces.ToDictionary(p => p.name, p => p.MyRectTransform.anchoredPosition);
				Assert.Equal(4, pieces.Length);
				// Show reset Unfreezes to 0, so this waits for the first unfreeze since the puzzle
				// appeared.
				h.RunUntil(() => q.Unfreezes > 0);

				PuzzleItem corner = pieces.Single(p => p.name == "quad_0_0");
				Vector2 offset = corner.MyRectTransform.anchoredPosition - home[corner.name];
				PuzzleItem far = pieces.Single(p => p.name == "quad_1_1");
				// Dropped 500 units up and right of the corner, the far piece joins nothing and
				// keeps groupId 0.
				Place(far, corner.MyRectTransform.anchoredPosition + new Vector2(500, 500));
				Assert.Equal(0, far.groupId);
				// Each other piece goes to its recorded position shifted by the corner's offset,
				// keeping its place relative to the corner, plus a 20-unit nudge. The test expects
				// these placements to join all four pieces and send the answer.
				foreach (string name in new[] { "quad_0_1", "quad_1_0", "quad_1_1" }) {
					PuzzleItem piece = pieces.Single(p => p.name == name);
					Place(piece, home[name] + offset + new Vector2(20, -20));
				}
				q.AssertAnswered("q1", true);
			}
		}

		private static void Place(PuzzleItem piece, Vector2 at) {
			// pointerDrag names the piece being dragged. The begin, move, end order is what the
			// piece's handlers see during a real drag.
			PointerEventData pointer = new PointerEventData(EventSystem.current) { pointerDrag = piece.gameObject };
			piece.OnBeginDrag(pointer);
			piece.MyRectTransform.anchoredPosition = at;
			piece.OnEndDrag(pointer);
		}

		[Fact]
		public void ColouringFillsThePictureAndAnswersOnNextWithEachPicturesOwnOutline() {
			using (Harness h = new Harness().Boot()) {
				string[] pictures = { "/img/boom.png", "/img/huis.png" };
				Questions q = new Questions(h, pictures.Select((picture, i) => "{'id': 'q" + i + "', 'question_type': 'coloringpicture', 'display_type': 'default',"
					+ " 'answer_type': 'ColoringPicture', 'can_display_question_text': true, 'question': 'Kleur de plaat.', 'image_url': '" + picture + "'}").ToArray());
				List<Color32> outlines = new List<Color32>();
				for (int i = 0; i < pictures.Length; i++) {
					q.Show("q" + i);
					ColoringGame game = q.Shown<ColoringGame>(g => true);
					// The drawing texture is assigned after the screen shows, so it is waited for
					// before being read.
					h.RunUntil(() => game.drawingCanvas.texture != null);
					Texture2D outline = (Texture2D)game.stencilCanvas.texture;
					// middle is the pixel at half height and half width in row-major order; for a
					// 100x80 outline that is 100 * 40 + 50 = 4050.
					int middle = outline.width * (outline.height / 2) + outline.width / 2;
					outlines.Add(outline.GetPixels32()[middle]);
					// Before any colouring, the drawing canvas holds the outline's pixel at the
					// middle.
					Assert.Equal(outlines[i], ((Texture2D)game.drawingCanvas.texture).GetPixels32()[middle]);
					q.Tap<ActionButtonIcon>(b => b.name == "ActiveToolButtonContainer");
					// The tool menu is opened first, then the bucket is chosen; afterwards neither
					// brush nor eraser may be active.
					q.Tap<ActionButtonIcon>(b => b.name == "BucketToolButton");
					BucketTool bucket = q.Shown<BucketTool>(t => true);
					Assert.False(game.brushTool.gameObject.activeInHierarchy || game.eraserTool.gameObject.activeInHierarchy);
					// The click is made at the bucket's own position; afterwards the middle pixel
					// must hold the game's current colour.
					bucket.OnPointerClick(new PointerEventData(EventSystem.current) { position = bucket.transform.position });
					Assert.Equal((Color32)game.color, ((Texture2D)game.drawingCanvas.texture).GetPixels32()[middle]);
					q.Tap<ActionButtonIcon>(b => b.name == "NextButton");
					q.AssertAnswered("q" + i, true);
				}
				// Differing middle pixels show that each picture brought its own outline instead
				// of reusing the first.
				Assert.NotEqual(outlines[0], outlines[1]);
			}
		}

		[Fact]
		public void BubblePopperAnswersWhenTheRightBubblesArePoppedOrTheLivesRunOut() {
			using (Harness h = new Harness().Boot()) {
				string answers = " 'answers': [{'id': 'a1', 'answer': '4', 'is_correct': true, 'frequency': 2}, {'id': 'a2', 'answer': '5', 'is_correct': false, 'frequency': 3}]}";
				Questions q = new Questions(h, new[] { "q1", "q2" }.Select(id => "{'id': '" + id + "', 'question_type': 'extrememultiselect', 'display_type': 'default',"
					+ " 'answer_type': 'ExtremeMultiSelect', 'can_display_question_text': true, 'question': 'Prik de bellen met 8 : 2.'," + answers).ToArray());
				foreach (bool right in new[] { true, false }) {
					string id = right ? "q1" : "q2";
					q.Show(id);
					// The continue button is pressed before any bubble is looked for.
					q.Tap<ActionButton>(b => b.name == "continue");
					HashSet<Bubble> popped = new HashSet<Bubble>();
					// Each pass takes an active bubble not yet popped. Bubbles of the kind under
					// test are raised one unit and popped, the others are raised five units and
					// left. Two frames pass before the answers are checked again. The q1 run pops
					// only right bubbles; the q2 run pops only wrong ones.
					while (!q.Answers.Exists(a => a.question_id == id)) {
						Bubble bubble = q.Shown<Bubble>(b => b.model != null && !popped.Contains(b));
						if (bubble.model.is_correct == right) {
							Rise(bubble, 1);
							bubble.OnPointerDown(new PointerEventData(EventSystem.current));
							popped.Add(bubble);
						} else {
							Rise(bubble, 5);
						}
						q.Frames(2);
					}
					q.AssertAnswered(id, right);
				}
			}
		}

		/// <summary>
		/// Lifts a bubble to that height in bubble units, as the physics would let it rise (the
		/// engine stand-in moves no bodies).
		/// </summary>
		private static void Rise(Bubble bubble, int units) {
			RectTransform rect = bubble.GetComponent<RectTransform>();
			BubblePopperUnitManager grid = ObjectGraph.main.Get<BubblePopperUnitManager>();
			// Only y changes: UnitsToCanvas turns (0, units) into canvas space, and its y replaces
			// the bubble's y while x is kept.
			rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, grid.UnitsToCanvas(new UnitVec2(0, units)).y);
		}

		[Fact]
		public void OnlyTheShownScreenAnswersWhereHiddenScreensHearTheSameTopics() {
			using (Harness h = new Harness().Boot()) {
				Questions q = new Questions(h,
					"{'id': 'q1', 'question_type': 'select', 'display_type': 'default', 'answer_type': 'MultipleChoice', 'question': '?',"
					+ " 'answers': [{'id': 'a1', 'answer': '4', 'is_correct': true}, {'id': 'a2', 'answer': '3', 'is_correct': false}]}",
					"{'id': 'q2', 'question_type': 'textquestionimageanswerselect', 'display_type': 'default', 'answer_type': 'MultipleChoice', 'question': '?',"
					+ " 'answers': [{'id': 'b1', 'answer': '', 'image_url': '/img/a.png', 'is_correct': true},"
					+ " {'id': 'b2', 'answer': '', 'image_url': '/img/b.png', 'is_correct': false}]}",
					"{'id': 'q3', 'question_type': 'textquestiondraganddrop', 'display_type': 'default', 'answer_type': 'DragAndDrop', 'question': '?',"
					+ " 'question_medias': [{'id': 'm1', 'image_url': '/img/hond.png', 'can_display': false, 'display_order': 1}],"
					+ " 'answers': [{'id': 'm1', 'answer': '', 'image_url': '/img/hond.png'}]}",
					"{'id': 'q4', 'question_type': 'fillintheblanks', 'display_type': 'default', 'answer_type': 'FillInTheBlanks', 'question': '?',"
					+ " 'exercise': 'Een [hond] blaft.', 'answers': []}");
				// q1 is answered but not asserted here; the ordered check at the end covers it.
				q.Show("q1");
				q.Tap<ChoiceAnswer>(a => a.model.text == "4");
				q.Show("q2");
				q.Tap<ChoiceAnswer>(a => a.model.id == "b2");
				q.AssertAnswered("q2", false);

				q.Show("q3");
				q.Drag("m1", "m1");
				q.Show("q4");
				q.Drag(d => d.model.model.text == "hond", d => d.model.drop_target);
				q.Tap<ActionButtonIcon>(b => b.name == "CheckButton");
				q.AssertAnswered("q4", true);
				// The list must hold exactly these four ids in this order, so a hidden screen
				// reacting to a shared topic would add an extra or misplaced answer.
				Assert.Equal(new[] { "q1", "q2", "q3", "q4" }, q.Answers.Select(a => a.question_id));
			}
		}

		[Fact]
		public void TaggedQuestionTextIsLaidOutAsWrappedWords() {
			using (Harness h = new Harness().Boot()) {
				Questions q = new Questions(h, "{'id': 'q1', 'question_type': 'select', 'display_type': 'default', 'answer_type': 'MultipleChoice', 'can_display_question_text': true,"
					+ " 'question': 'Deel <b>twaalf appels</b> eerlijk over <u>drie</u> kinderen.<sup>1</sup>',"
					+ " 'answers': [{'id': 'a1', 'answer': '4', 'is_correct': true}]}");
				q.Show("q1");
				FenremexText text = q.Shown<QuestionText>(t => t.name == "Question").GetComponentInChildren<FenremexText>();
				// The paragraph is laid out over frames; holders are its built lines, read once
				// any exist.
				h.RunUntil(() => text.paragraphCreator.holders.Count > 0);
				Text[] words = text.paragraphCreator.holders.SelectMany(line => line.GetComponentsInChildren<Text>()).ToArray();
				// Joined with single spaces and with blanks skipped, the words read as the
				// sentence without tags; the superscript 1 ends up in the same word as kinderen.
				Assert.Equal("Deel twaalf appels eerlijk over drie kinderen.1", string.Join(" ", words.Select(w => w.text.Trim()).Where(w => w != "")));
				Assert.All(words.Where(w => w.text.Contains("twaalf") || w.text.Contains("appels")), w => Assert.Equal(FontStyle.Bold, w.fontStyle));
				Assert.Equal(FontStyle.Normal, words.First(w => w.text.Contains("Deel")).fontStyle);
				Text three = words.First(w => w.text.Contains("drie"));
				// The Image next to the underlined drie takes the text's colour, while the one
				// next to kinderen stays clear.
				Assert.Equal(three.color, three.transform.parent.GetComponentInChildren<Image>().color);
				Assert.Equal(Color.clear, words.First(w => w.text.Contains("kinderen")).transform.parent.GetComponentInChildren<Image>().color);
				// More than one holder means the sentence wrapped onto several lines.
				Assert.True(text.paragraphCreator.holders.Count > 1);
			}
		}

		[Fact]
		public void VideoAnswersRightOnceItHasPlayed() {
			using (Harness h = new Harness().Boot()) {
				Questions q = new Questions(h, "{'id': 'q1', 'question_type': 'videoshow', 'display_type': 'default', 'answer_type': 'Videoshow',"
					+ " 'can_display_question_text': true, 'question': 'Kijk goed.', 'video_url': '/video/delen.mp4'}");
				// The video question sends a right answer without any input from the test.
				q.AssertAnswered("q1", true);
			}
		}
	}

	/// <summary>
	/// Plays questions as a child meets them: the questions, written as JSON with single quotes,
	/// make a mission of Rekenen's first trainer on the server, which the child opens from the
	/// home and plays. Records the questions the mission player shows and the answers that
	/// MissionContext.AnswerAndNext sends on.
	/// </summary>
	internal class Questions {
		public readonly Harness H;
		public readonly QuestionScreensWorkflow Workflow;
		/// <summary>
		/// Every answer the player receives, in arrival order and with duplicates kept, so
		/// AssertAnswered can spot a question answered twice.
		/// </summary>
		public readonly List<AnswerActionParameters> Answers = new List<AnswerActionParameters>();

		/// <summary>
		/// The console is captured once, so each new Questions tees the original console and not
		/// the Tee of an earlier test.
		/// </summary>
		private static readonly TextWriter console = Console.Out;
		private readonly StringWriter log = new StringWriter();
		/// <summary>
		/// The id of the last question the player was told to show; Show polls it.
		/// </summary>
		private string shown;

		public Questions(Harness h, params string[] questions) {
			H = h;
			// The console is replaced for the rest of the process; Synchronized makes the writer
			// usable from more than one thread.
			Console.SetOut(TextWriter.Synchronized(new Tee(console, log)));
			Store store = h.Server.Store;
			// Single quotes are swapped for double quotes before System.Text.Json parses each
			// string. Start later finds the mission by its level_title, Vragen.
			store.Missions["q"] = new Data.Mission { id = "q", slug = "q", title = "Vragen", level_title = "Vragen",
				questions = new System.Text.Json.Nodes.JsonArray(questions.Select(q => System.Text.Json.Nodes.JsonNode.Parse(q.Replace('\'', '"'))).ToArray()) };
			// Adding q to the trainer of m1 is what lets Start open it under Rekenen, Vragen.
			Content.TrainerOf(store, "m1").missions.Add("q");
			// Registering before Start means the first show and answer topics are already heard.
			h.Bus.Register(this);
			Workflow = MissionTests.Start(h, "Rekenen", "Vragen");
		}

		/// <summary>
		/// Waits for the mission player to show that question.
		/// </summary>
		public void Show(string id) {
			H.RunUntil(() => shown == id);
			// Three frames after the show event let the screen settle. Unfreezes is then counted
			// from zero for this question.
			Frames(3);
			Unfreezes = 0;
		}

		[Subscribe("cmd://mission-playlist/question/show")]
		public void Showing(IMissionScreenModel screen) {
			// The screen model carries the question JSON; its id is stored for Show.
			shown = (string)((JsonObject)screen.model)["id"];
		}

		public void Frames(int count) {
			int left = count;
			// The counter drops on each check and the wait ends when it reads zero, so Frames(0)
			// ends on the first check and Frames(3) on the fourth.
			H.RunUntil(() => left-- == 0);
		}

		/// <summary>
		/// Clicks the first active T that matches, as its button would.
		/// </summary>
		public void Tap<T>(Func<T, bool> which) where T : Component {
			T target = Shown<T>(which);
			// WhenClicked is looked up by name through reflection; for a T with no public
			// WhenClicked, GetMethod returns null and the call throws.
			target.GetType().GetMethod("WhenClicked").Invoke(target, null);
			Frames(3);
		}

		public T Shown<T>(Func<T, bool> which) where T : Component {
			T found = null;
			// Only active components under mainStuff.target are searched, and the first match
			// wins; the search repeats until something matches.
			H.RunUntil(() => (found = H.App.mainStuff.target.GetComponentsInChildren<T>().FirstOrDefault(which)) != null);
			return found;
		}

		/// <summary>
		/// Drags the shown tile of that answer id onto the shown target of that media id, as the
		/// event system calls their handlers.
		/// </summary>
		public void Drag(string answerId, string targetId) {
			// Both ids are matched against content model ids.
			Drag(d => d.model.model.id == answerId, d => d.model.model.id == targetId);
		}

		public void Drag(Func<DragItem, bool> which, Func<DropItem, bool> onto) {
			// Drop items without a model are skipped before onto is asked.
			Drag(which, Shown<DropItem>(d => d.model != null && onto(d)));
		}

		/// <summary>
		/// Drags the shown tile and lets go over a target, a tile already in a target, or nothing.
		/// </summary>
		public void Drag(Func<DragItem, bool> which, IDropHandler target) {
			DragItem item = Shown<DragItem>(d => d.model != null && which(d));
			PointerEventData pointer = new PointerEventData(EventSystem.current) { pointerDrag = item.gameObject };
			// The calls follow the event system's order for a drag: pointer down, begin drag, drop
			// on the target, pointer up, end drag. With a null target, the tile is let go over
			// nothing.
			item.OnPointerDown(pointer);
			item.OnBeginDrag(pointer);
			if (target != null) target.OnDrop(pointer);
			item.OnPointerUp(pointer);
			item.OnEndDrag(pointer);
			Frames(3);
		}

		/// <summary>
		/// Input unfrozen since the question showed.
		/// </summary>
		public int Unfreezes;

		[Subscribe("cmd://freeze-gun/unfreeze")]
		public void Unfrozen() {
			// Counted so Show can reset it and tests can wait for input to open.
			Unfreezes++;
		}

		[Subscribe("cmd://mission-playlist/question/answer-and-show-dyk")]
		public void Answered(AnswerActionParameters answer) {
			// Every answer is kept, so a second answer to the same question is seen.
			Answers.Add(answer);
		}

		/// <summary>
		/// The question's answer has reached the mission player, once.
		/// </summary>
		public void AssertAnswered(string id, bool correct) {
			H.RunUntil(() => Answers.Exists(a => a.question_id == id));
			// Single fails if the question was answered more than once.
			AnswerActionParameters answer = Assert.Single(Answers, a => a.question_id == id);
			Assert.Equal(correct, answer.is_correct);
			// A frame exception or logged error whose text names any of Areas fails the test, even
			// when the answer was right.
			Assert.Empty(FrameLoop.Exceptions.Where(e => Areas.Any(area => e.ToString().Contains(area))));
			// Splitting on [ERROR] and skipping the first piece leaves the text after each marker
			// up to the next one. For the log "ok [ERROR] in MissionContext [ERROR] x", the pieces
			// are " in MissionContext " and " x", and the first one fails the check.
			Assert.DoesNotContain(log.ToString().Split("[ERROR]").Skip(1), e => Areas.Any(area => e.Contains(area)));
		}

		/// <summary>
		/// Namespaces and class names matched as plain substrings of exception and log text.
		/// </summary>
		private static readonly string[] Areas = {
			"Fenremex.App.Question", "Fenremex.App.Calculator", "Fenremex.App.UI", "Fenremex.App.Arcade", "QuestionScreensWorkflow", "MissionContext", "Preprocess",
		};

		/// <summary>
		/// Writes to the console and keeps a copy, so the errors the bus logs can be checked.
		/// </summary>
		private class Tee : TextWriter {
			/// <summary>
			/// first is the original console, second the in-memory log.
			/// </summary>
			private readonly TextWriter first, second;

			public Tee(TextWriter first, TextWriter second) {
				this.first = first;
				this.second = second;
			}

			public override System.Text.Encoding Encoding {
				// The encoding reported is the console's.
				get { return first.Encoding; }
			}

			/// <summary>
			/// Each write goes to both writers; TextWriter's other Write and WriteLine overloads
			/// end up in one of these two.
			/// </summary>
			public override void Write(char value) {
				first.Write(value);
				second.Write(value);
			}

			public override void Write(string value) {
				first.Write(value);
				second.Write(value);
			}
		}
	}
}
