/*
 * Converts question JSON into a drag-and-drop model for fill-in-the-blanks. The exercise string is
 * split on bracketed spans into alternating text and blank pieces. Text pieces are further split
 * into styled words; blank pieces become drop targets and also add a draggable carrying the
 * blank's own content. These sit alongside one draggable per listed answer with non-empty text.
 * Drop items are then numbered by position and the draggables are shuffled.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.App.Arcade;
using Fenremex.App.Arcade.Builder;
using Fenremex.App.UI;
using Fenremex.App.QuestionType_DragnDrop;

namespace Fenremex.App.QuestionType_FillInBlanks
{
	[Singleton]
	public class FillInBlanksQuestionModelBuilder
	{
		[Inject]
		private QuestionTextBuilder questionTextBuilder;
		[Inject]
		private QuestionImageBuilder questionImageBuilder;
		[Inject]
		private AnswersBuilder answersBuilder;
		[Inject]
		public FillInBlanksQuestionModelBuilder ()
		{
		}
		public DragnDropQuestionModel Build (SimpleJson.JsonObject data)
		{
			var item = new DragnDropQuestionModel ();
			item.question_text			= questionTextBuilder.Build (data);
			item.question_image		 	= questionImageBuilder.Build (data);
			item.validate_matching_images = true;
			item.question_type 			= questionTextBuilder.lite.question_type;


			var answerModels = answersBuilder.Build (data);
			var myDojiDosi = new List<DragItemModel> ();
			var answersLite = answersBuilder.answersLite.answers;
			if (answersLite != null) {
				// Answer ids are 1-based positions, so the third answer gets "3". Answers with
				// empty text get an id but no draggable.
				for (int i = 0; i < answersLite.Length; i++) {
					var answer = answerModels [i];
					answer.id = string.Format ("{0}", i+1);
					if (!string.IsNullOrEmpty (answer.text)) {
						myDojiDosi.Add (new DragItemModel{
							model = answer,
							match_by_text = true
						});
					}
				}
			}

			var possibleAnswers = new List<DropItemModel> ();

			string excercise = (string)data ["exercise"];

			var fillAnswers = PreprocessExercise (excercise);
			foreach (DropItemModel fillAnswer in fillAnswers) {
				if (!fillAnswer.drop_target) {
					possibleAnswers.AddRange (RefineDropItemModel (fillAnswer));
					continue;
				}
				possibleAnswers.Add (fillAnswer);
				// Each blank adds a draggable with the same content model, so its correct word is
				// always among the choices.
				myDojiDosi.Add (new DragItemModel{
					match_by_text = true,
					model = fillAnswer.model,
				});
			}


			for (int i = 0; i < possibleAnswers.Count; i++) {
				var possibleAnswer = possibleAnswers [i];
				// Numbering happens after text pieces were split into words, so display_order
				// follows reading order word by word.
				possibleAnswer.display_order = i;
			}

			Shuffle.KnuthShuffle (myDojiDosi);

			item.draggables = myDojiDosi.ToArray ();

			item.possible_droppables = possibleAnswers.ToArray ();

			return item;
		}

		List<DropItemModel> PreprocessExercise (string exercise)
		{
			string bufferString = exercise;


			var fillInAnswers = new List<DropItemModel> ();


			// Matches the first bracketed span with at least one character and no closing bracket
			// inside, e.g. "[cat]"; "[]" does not match.
			Regex reg = new Regex (@"\[([^\]]+)\]");



			int toRemove = 0;
			int toKeep = 0;

			int id = 0;
			// Each pass emits the text before the next match (possibly empty) and then the match,
			// and drops both from the buffer. For "The [cat] sat" this gives "The " with id 0,
			// blank "cat" with id 1, then " sat" with id 2. An empty exercise yields an empty
			// list.
			while (bufferString.Length > 0) {
				Match match = reg.Match (bufferString);

				toKeep = match.Success ? match.Index : bufferString.Length;
				string buffer = bufferString.Substring (0, toKeep);
				fillInAnswers.Add (new DropItemModel (){ 
					correct_answer = buffer,
					model = new ContentModel (){ text = buffer, id = id.ToString () },
					drop_target = false, 
				});

				id++;

				if (match.Success) {
					var matchedString = match.Value;
					fillInAnswers.Add (new DropItemModel () { 
						correct_answer = matchedString,
						model = new ContentModel (){ text = matchedString.Trim (new char[] { '[' }).Trim (new char[] { ']' }), id = id.ToString () },
						drop_target = true
					});

					id++;
				}


				if (match.Success) {
					toRemove = match.Index + match.Value.Length;
				} else {
					toRemove = bufferString.Length;
				}
				bufferString = bufferString.Substring (toRemove);
			}
			return fillInAnswers;
		}

		public List<DropItemModel> RefineDropItemModel (DropItemModel item)
		{
			List<DropItemModel> refinedModels = new List<DropItemModel> ();

			var wordParser = new WordParser ();
			// Word pieces carry only text and style flags; the source id and correct_answer are
			// not copied.
			var words = wordParser.ParseWord (item.model.text);


			foreach (var word in words) {
				
				refinedModels.Add (new DropItemModel () {
					model = new ContentModel (){ text = word.text },
					isBold = word.isBold,
					isItalic = word.isItalic,
					isUnderline = word.isUnderline,
					drop_target = item.drop_target

				});
			}

			return refinedModels;


		}



	}
}
