/*
 * Tracks the answer state of one ContentModel. Subclasses drive it through UserSelected,
 * UserAnswered and UpdateCorrected, the read-only flags report it, and Reset returns it to empty.
 */
using UnityEngine;
using Fenremex.Core;

namespace Fenremex.App.Arcade
{
	public class ContentStateModel
	{
        public ContentModel model;

		public AnsweredState state { get; private set; }
		/// <summary>
		/// Any state other than empty counts here, so a merely selected item is already answered.
		/// </summary>
		public bool isAnswered { get { return this.state != AnsweredState.empty; } }
		public bool isNotAnswered { get { return this.state == AnsweredState.empty; } }
        public bool isCorrectlyAnswered { get { return this.state == AnsweredState.correct; } }
        public bool isNotCorrectlyAnswered { get { return !(this.state == AnsweredState.correct); } }
        public bool isIncorrectlyAnswered { get { return this.state == AnsweredState.incorrect; } }
        public bool isCorrected { get { return this.state == AnsweredState.corrected; } }

        public virtual void UserSelected ()
        {
			this.state = AnsweredState.selected;
		}
		protected virtual void UserAnswered (bool is_correct)
		{
			this.state = is_correct ? AnsweredState.correct : AnsweredState.incorrect;
		}
        /// <summary>
        /// Moves an unanswered item to corrected only when is_correct is true. An item that is
        /// selected or answered keeps its state, and false changes nothing.
        /// </summary>
        protected virtual void UpdateCorrected(bool is_correct)
        {
            if (!this.isAnswered)
            {
                if (is_correct) {
                    this.state = AnsweredState.corrected;
                }
            }
        }
        public virtual void Reset ()
		{
			this.state = AnsweredState.empty;
		}
    }


}
