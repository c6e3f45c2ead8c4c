/*
 * Holds one answer's fields and copies them into a string dictionary for an answer request.
 * UpdateDictionaryWithParams is virtual so subclasses can add more fields.
 */
using System.Collections.Generic;

namespace Fenremex.App.Mission
{
	public class AnswerActionParameters 
	{
		public int answer_time_in_ms;
		public string question_id;
		public string answer_type;
		public bool is_correct;
		public string answer_text;

		public AnswerActionParameters ()
		{
		}

		/// <summary>
		/// Booleans and numbers are written with ToString, so is_correct becomes True or False.
		/// answer_text is written only when it is non-empty; otherwise any existing entry under
		/// that key is left alone.
		/// </summary>
		public virtual void UpdateDictionaryWithParams (Dictionary<string,string> ansParamsDict)
		{
			ansParamsDict ["answer_time_in_ms"] = this.answer_time_in_ms.ToString ();
			ansParamsDict ["question_id"] = this.question_id;
			ansParamsDict ["answer_type"] = this.answer_type;
			ansParamsDict ["is_correct"] = this.is_correct.ToString ();
			if(!string.IsNullOrEmpty(answer_text))
			ansParamsDict ["answer_text"] = this.answer_text.ToString ();
		}

		public override string ToString ()
		{
			return string.Format ("[AnswerActionParams] question id: {0}, answer type: {1}, is correct: {2}, answer text: {3}", question_id, answer_type, is_correct, answer_text);
		}
		
	}
}
