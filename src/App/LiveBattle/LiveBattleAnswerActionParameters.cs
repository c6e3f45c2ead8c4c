/*
 * Answer parameters for a live battle. They copy the base answer fields and add the answer,
 * question index and round id, which are written into the request's parameter dictionary.
 */
using System.Collections.Generic;
using Fenremex.App.Mission;

namespace Fenremex.App.LiveBattle
{	
	public class LiveBattleAnswerActionParameters : AnswerActionParameters 
	{
		public string answer;
		public int question_index;
		public string round_id;

		/// <summary>
		/// round_id and question_index are not copied here; AnswerState fills them from the room
		/// model.
		/// </summary>
		public LiveBattleAnswerActionParameters( AnswerActionParameters toCopy )
		{
			answer_text = toCopy.answer_text;
			answer_time_in_ms = toCopy.answer_time_in_ms;
			answer_type = toCopy.answer_type;
			is_correct = toCopy.is_correct;
			question_id = toCopy.question_id;
		}

		public override void UpdateDictionaryWithParams(Dictionary<string,string> ansParamsDict)
		{
			base.UpdateDictionaryWithParams (ansParamsDict);
			
			// answer is left out of the dictionary while it is null, whereas question_index and
			// round_id are set without a check.
			if (answer != null) 
			{
				ansParamsDict ["answer"] = answer;
			}
			ansParamsDict ["question_index"] = question_index.ToString();
			ansParamsDict ["round_id"] = round_id.ToString();
		}

		public override string ToString()
		{
			return string.Format("[LiveBattleAnswerActionParams] question id: {0}, answer type: {1}, is correct: {2}, answer text: {3}, question_index: {4}, round_id: {5}", 
				question_id, answer_type, is_correct, answer_text, question_index, round_id);
		}

	}
}
