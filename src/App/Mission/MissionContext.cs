using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.Network;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.Mission
{
	/// <summary>
	/// Used by the pure javascript or backend developers, 
	/// sent along with the local notification through model event 'cmd://mission-playlist/question/show'
	/// </summary>
	public class MissionContext
	{
		private Bus bus;
		private AnswerActionParameters answerAction;
		private bool answered = false;

		internal MissionContext(Bus bus)
		{
			this.bus = bus;
		}
		internal MissionContext(Bus bus, string id, string answerType) : this(bus)
		{
			this.id = id;
			this.answerType = answerType;
			this.answerAction = new AnswerActionParameters{question_id=id, answer_type=answerType};
		}

		public string id { get; private set; }
		public string answerType { get; private set; }
		/// <summary>
		/// Call this to trigger the mechanism to submit the answer and move to the next question.
		/// </summary>
		/// <remarks>
		/// You will need to tell the system whether this answer is correct or not during the callback in the event
		/// "cmd://mission-playlist/question/show"
		/// </remarks>
		/// <param name="isCorrect">Is the answer correct?</param>
		public void AnswerAndNext(bool isCorrect)
		{
			// Only the first call counts; later calls, such as a timeout after a tap, publish
			// nothing.
			if (answered)
			{
				return;
			}
			answered = true;

			SetAnswer(isCorrect);
			
			// Input is frozen until the next question shows or the answer request fails.
			bus.Publish("cmd://freeze-gun/freeze");
			bus.Publish("cmd://mission-playlist/question/answer-and-show-dyk", answerAction);
		}

		/// <summary>
		/// Call this to go to the next question immediately
		/// </summary>
		public void Next()
		{
			bus.Publish("cmd://mission-playlist/question/show-dyk");
		}

		private void SetAnswer(bool isCorrect)
		{
			// A context built with the bus-only constructor has no answer parameters, and
			// is_correct is then never set.
			if (answerAction != null)
			{
				answerAction.is_correct = isCorrect;
			}
		}
	}
}
