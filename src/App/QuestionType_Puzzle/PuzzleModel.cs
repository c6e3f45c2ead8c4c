/*
 * Holds one puzzle's data; column_count truncates the square root of pieces_count, so 10 gives 3.
 */
using UnityEngine;

namespace Fenremex.App.QuestionType_Puzzle {
	public class PuzzleModel {
		public string id;
		public string image_url;
		public int pieces_count;
		public Sprite image_url_sprite;

		public int column_count {
			get {
				return (int)Mathf.Sqrt ((float)pieces_count);
			}
		}
	}
}
