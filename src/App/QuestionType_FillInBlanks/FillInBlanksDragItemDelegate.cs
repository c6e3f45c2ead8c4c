/*
 * Shows one draggable fill-in-blanks item, and all its members are reached only through the
 * IDragItemDelegate interface. Both ApplyModel versions set the text and the neutral colour, and
 * the sized one also sets minimum layout sizes. UpdateState maps each answered state to one of
 * four colours. Appear and OnValidDrop fire animator triggers on the animator that AfterAwake
 * fetches.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.App.QuestionType_DragnDrop;
using Fenremex.App.Config;
using Fenremex.App.QuestionType_Choice;
using Fenremex.Core.Network;
using Fenremex.Core;
using Fenremex.App.UI;
using Fenremex.Core.Utils;
using Fenremex.Core.IOC.Builder;
using Fenremex.App.Util;
using Fenremex.App.Arcade;

namespace Fenremex.App.QuestionType_FillInBlanks {
	public class FillInBlanksDragItemDelegate : MonoBehaviourV2, IDragItemDelegate {

		public Text text;
		public Image image;
		Animator _animator;

		public Color neutralColor;
		public Color incorrectColor;
		public Color correctColor;
		public Color correctedColor;

		void IDragItemDelegate.ApplyModel (DragItemModel model) {
			text.text = model.model.text;
			image.color = neutralColor;
		}

		/// <summary>
		/// A state not listed here leaves the current colour unchanged.
		/// </summary>
		void IDragItemDelegate.UpdateState(AnsweredState state)
		{
			switch(state)
			{
				case AnsweredState.correct:
					image.color = correctColor;
					break;
				case AnsweredState.corrected:
					image.color = correctedColor;
					break;
				case AnsweredState.empty:
					image.color = neutralColor;
					break;
				case AnsweredState.incorrect:
					image.color = incorrectColor;
					break;
			}
		}

        void IDragItemDelegate.ApplyModel(DragItemModel model, float width, float height)
        {
            text.text = model.model.text;
            image.color = neutralColor;
            // These values are minimums, so a layout can still make the item larger than width by
            // height.
            this.GetComponent<LayoutElement>().minWidth = width;
            this.GetComponent<LayoutElement>().minHeight = height;
        }

		void IDragItemDelegate.Appear () {
			_animator.SetTrigger("ButtonAppear");
		}

		void IDragItemDelegate.OnValidDrop () {
			_animator.SetTrigger("ButtonDrop");
		}

		void IDragItemDelegate.OnBeginDrag () {
		}

		void IDragItemDelegate.OnEndDrag () {
		}

		protected override void AfterAwake()
		{
			_animator = GetComponent<Animator>();
			base.AfterAwake();
		}
	}
}
