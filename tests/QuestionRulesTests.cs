/*
 * Checks question rules on the models directly, with no Harness or screens. It covers the flood
 * fill on a small texture, how the calculator parses fractions and picks its input states, and how
 * the drag-and-drop, highlight and memory models judge answers. It also covers how
 * Preprocess.PreprocessQuestion rewrites question JSON for puzzles, image URLs and open answers.
 * Models are built with object initialisers, and Init runs before any answer is processed wherever
 * a test calls it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

using Fenremex.App.Arcade;
using Fenremex.App.Calculator;
using Fenremex.App.Mission;
using Fenremex.App.QuestionType_ColoringPicture;
using Fenremex.App.QuestionType_DragnDrop;
using Fenremex.App.QuestionType_Highlight;
using Fenremex.App.QuestionType_Memory;
using Fenremex.App.QuestionType_Puzzle;
using SimpleJson;

namespace Fenremex.Tests {

	public class QuestionRulesTests {

		[Fact]
		public void FloodFillStopsAtTheOutlineAndLeavesTheOutlineAlone() {
			Color32 white = new Color32(255, 255, 255, 255), black = new Color32(0, 0, 0, 255), red = new Color32(255, 0, 0, 255);
			Texture2D picture = new Texture2D(6, 4);
			// A 6x4 white picture with column 3 black. Pixel i sits at x = i % 6, y = i / 6, so
			// indices 3, 9, 15 and 21 form an outline splitting columns 0-2 from columns 4-5.
			picture.SetPixels32(Enumerable.Range(0, 24).Select(i => i % 6 == 3 ? black : white).ToArray());
			FloodFillAlgorithm fill = new FloodFillAlgorithm();
			bool done = false;

			// Filling from (1, 2) must turn every pixel in columns 0-2 red, leave the outline
			// black and the right side white, and call the completion callback.
			fill.FloodFillAtPoint(1, 2, picture, Color.red, () => done = true);
			Assert.True(done);
			Color32[] pixels = picture.GetPixels32();
			for (int i = 0; i < pixels.Length; i++) {
				Assert.Equal(i % 6 < 3 ? red : i % 6 == 3 ? black : white, pixels[i]);
			}

			// Filling on an outline pixel, (3, 0) at index 3, leaves it black.
			fill.FloodFillAtPoint(3, 0, picture, Color.red);
			Assert.Equal(black, picture.GetPixels32()[3]);
			// Filling from (5, 3), index 23 = 3 * 6 + 5, reddens the right side without crossing
			// the outline at index 21.
			fill.FloodFillAtPoint(5, 3, picture, Color.red);
			Assert.Equal(red, picture.GetPixels32()[23]);
			Assert.Equal(black, picture.GetPixels32()[21]);
		}

		[Fact]
		public void CalculatorReadsFractionsMixedNumbersAndRemainders() {
			Part mixed = new Part("1\u00A01/3");
			Assert.Equal(new[] { "1", "1", "3" }, new[] { mixed.first, mixed.second, mixed.third });
			Part spaced = new Part("2 3/5");
			Assert.Equal(new[] { "2", "3", "5" }, new[] { spaced.first, spaced.second, spaced.third });
			Assert.Equal("6", new Part("6").first);

			AdaptiveMathCalculatorModel sum = new AdaptiveMathCalculatorModel { question = "1/2 + 1/4", answer = "3/4" };
			// A sum of fractions gives Division for both question and answer. "13 : 4" with "3 r.
			// 1" gives Standard for the question and Remainder for the answer. "1/2 x 4" is
			// Standard even though it contains a fraction.
			Assert.Equal(AdaptiveMathCalculatorModel.CalculatorState.Division, sum.questionType);
			Assert.Equal(AdaptiveMathCalculatorModel.CalculatorState.Division, sum.answerType);
			AdaptiveMathCalculatorModel remainder = new AdaptiveMathCalculatorModel { question = "13 : 4", answer = "3 r. 1" };
			Assert.Equal(AdaptiveMathCalculatorModel.CalculatorState.Standard, remainder.questionType);
			Assert.Equal(AdaptiveMathCalculatorModel.CalculatorState.Remainder, remainder.answerType);
			Assert.Equal(AdaptiveMathCalculatorModel.CalculatorState.Standard, new AdaptiveMathCalculatorModel { question = "1/2 x 4", answer = "2" }.questionType);
		}

		[Fact]
		public void DragSlotsMatchAnyTargetUnlessImagesMustMatchTheirOwn() {
			// Each pass swaps the tiles: hond goes onto the kat target (index 2) and kat onto the
			// hond target (index 1). Every target is filled either way, and the answer is correct
			// only when validate_matching_images is off.
			foreach (bool validate in new[] { false, true }) {
				DragnDropQuestionModel model = TwoTargets(validate);
				// A drop on nothing (null) leaves the tile unanswered.
				model.Process(model.draggables[0], null);
				Assert.False(model.draggables[0].isAnswered);
				model.Process(model.draggables[0], model.possible_droppables[2]);
				model.Process(model.draggables[1], model.possible_droppables[1]);
				Assert.True(model.DoesAllAnswered);
				Assert.Equal(!validate, model.IsAnsweredCorrect);
			}

			DragnDropQuestionModel gaps = TwoTargets(true);
			// With validation on and matching texts, fillintheblanks judges each tile against its
			// target: hond on the kat gap is incorrect, then moved to the hond gap it is correct.
			gaps.question_type = "fillintheblanks";
			gaps.draggables[1].model.text = gaps.possible_droppables[1].model.text = "hond";
			gaps.draggables[0].model.text = gaps.possible_droppables[2].model.text = "kat";
			gaps.Process(gaps.draggables[1], gaps.possible_droppables[2]);
			Assert.True(gaps.draggables[1].isIncorrectlyAnswered);
			gaps.Process(gaps.draggables[1], gaps.possible_droppables[1]);
			Assert.True(gaps.draggables[1].isCorrectlyAnswered);
		}

		private static DragnDropQuestionModel TwoTargets(bool validate) {
			// The droppable at index 0 has drop_target false; only indices 1 and 2 are targets,
			// matching the ids of the two draggables.
			DragnDropQuestionModel model = new DragnDropQuestionModel {
				question_type = "textquestiondraganddrop",
				validate_matching_images = validate,
				draggables = new[] { Drag("m1", "hond.png"), Drag("m2", "kat.png") },
				possible_droppables = new[] { Drop("m0", "mand.png", false, 0), Drop("m1", "hond.png", true, 1), Drop("m2", "kat.png", true, 2) },
			};
			// Init runs after every field is set and before any Process call, the order every test
			// here keeps.
			model.Init();
			return model;
		}

		private static DragItemModel Drag(string id, string image) {
			return new DragItemModel { model = new ContentModel { id = id, image_url = image } };
		}

		private static DropItemModel Drop(string id, string image, bool target, int order) {
			return new DropItemModel { model = new ContentModel { id = id, image_url = image }, drop_target = target, display_order = order };
		}

		[Fact]
		public void HighlightCountsAWordOnlyInItsOwnPenColour() {
			HighlightAnswerModel dog = new HighlightAnswerModel { is_correct = true, color = "pink", model = new ContentModel { text = "hond" } };
			HighlightAnswerModel barks = new HighlightAnswerModel { is_correct = false, model = new ContentModel { text = "blaft" } };
			HighlightAnswerModel space = new HighlightAnswerModel { isSeparator = true, canHighlight = false, model = new ContentModel { text = " " } };
			HighlightQuestionModel question = new HighlightQuestionModel { answers = new[] { dog, space, barks } };
			question.Init();

			// The pink word is first marked with the yellow pen, which counts as incorrect;
			// re-marking it pink makes it correct and the whole question right.
			dog.UserHighlighted("yellow");
			Assert.True(dog.isIncorrectlyAnswered);
			dog.UserHighlighted("pink");
			Assert.True(dog.isCorrectlyAnswered);
			Assert.True(question.IsAnsweredCorrect);
			// A separator has canHighlight false and stays unanswered when pressed.
			space.UserHighlighted("pink");
			Assert.False(space.isAnswered);
			// Marking barks, a word that is not correct, makes the question wrong even though dog
			// is still right.
			barks.UserHighlighted("pink");
			Assert.False(question.IsAnsweredCorrect);
			// Pressing a marked word again with the same pen clears it. Both barks and dog are
			// cleared, so dog is unanswered and the question is still not right.
			barks.UserHighlighted("pink");
			dog.UserHighlighted("pink");
			Assert.False(dog.isAnswered);
			Assert.False(question.IsAnsweredCorrect);
		}

		[Fact]
		public void MemoryKeepsAFoundPairAndTurnsAWrongPairBack() {
			// i / 2 gives cards 0 and 1 pair_id 0, and cards 2 and 3 pair_id 1.
			MemoryItemModel[] cards = Enumerable.Range(0, 4).Select(i => new MemoryItemModel { pair_id = i / 2, model = new ContentModel() }).ToArray();
			MemoryModel memory = new MemoryModel { items = cards };
			cards[0].UserSelected();
			cards[2].UserSelected();
			// A mismatched pair returns false and turns both selected cards back to empty.
			Assert.False(memory.CheckPair(cards[0], cards[2]));
			Assert.Equal(AnsweredState.empty, cards[0].state);
			Assert.Equal(AnsweredState.empty, cards[2].state);
			// One found pair is not enough for the question to be right; the second pair, with its
			// cards passed in reverse order, completes it.
			Assert.True(memory.CheckPair(cards[0], cards[1]));
			Assert.False(memory.IsAnsweredCorrect);
			Assert.True(memory.CheckPair(cards[3], cards[2]));
			Assert.True(memory.IsAnsweredCorrect);
		}

		[Fact]
		public void PuzzlesGetFourPiecesBuiltFromASquarePicture() {
			JsonObject plain = Question("{'id': 'p', 'question_type': 'puzzle', 'answer_type': 'Puzzle', 'image_url': 'http://img/400x0/a.png'}");
			// pieces_count defaults to 4, compared as a long. The 400x0 size segment of the URL
			// becomes 460x460, and a given count of 9 gets the same square size.
			Assert.Equal(4L, plain["pieces_count"]);
			Assert.Equal("http://img/460x460/a.png", plain["image_url"]);
			JsonObject nine = Question("{'id': 'p', 'question_type': 'puzzle', 'answer_type': 'Puzzle', 'pieces_count': 9, 'image_url': 'http://img/800x0/a.png'}");
			Assert.Equal("http://img/460x460/a.png", nine["image_url"]);
			// Nine pieces give 3 columns.
			Assert.Equal(3, new PuzzleModel { pieces_count = 9 }.column_count);
			// Other types are rewritten differently: select gets 800x0 plus a resp segment, while
			// coloringpicture keeps its URL unchanged.
			Assert.Equal("http://img/800x0/resp/a.png", Question("{'id': 's', 'question_type': 'select', 'answer_type': 'MultipleChoice', 'image_url': 'http://img/400x0/a.png'}")["image_url"]);
			Assert.Equal("http://img/400x0/a.png", Question("{'id': 'c', 'question_type': 'coloringpicture', 'answer_type': 'ColoringPicture', 'image_url': 'http://img/400x0/a.png'}")["image_url"]);
		}

		[Fact]
		public void EveryTypeShownOnTheOpenScreenGetsAPreferredAnswer() {
			JsonObject open = Question("{'id': 'o', 'question_type': 'openwithextraimage', 'answer_type': 'OpenAnswer',"
				+ " 'answers': [{'answer': '5', 'is_correct': true}, {'answer': 'vijf', 'is_correct': true}]}");
			JsonArray answers = (JsonArray)open["answers"];
			// Only the first correct answer gets is_preferred; the second has no such key at all.
			Assert.Equal(true, ((JsonObject)answers[0])["is_preferred"]);
			Assert.False(((JsonObject)answers[1]).ContainsKey("is_preferred"));
		}

		private static JsonObject Question(string json) {
			// Single quotes become double quotes so tests can write JSON inline;
			// PreprocessQuestion then changes the parsed object in place.
			JsonObject question = (JsonObject)SimpleJson.SimpleJSON.DeserializeObject(json.Replace('\'', '"'));
			Preprocess.PreprocessQuestion(question);
			return question;
		}
	}
}
