/*
 * One tappable word in a highlight question, shown as paragraph text whose background colour marks
 * the highlight. ApplyModel stores the model, clears the colour and wires the button's touch
 * events to bus messages that carry this item. CallAttention plays an underline animation and then
 * fills the background, but only when the word is a correct answer; wrong words end clear.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.App.QuestionType_Highlight;
using Fenremex.App.UI;
using Fenremex.App.UI.Paragraph;
using Fenremex.Core.IOC;
using UnityEngine.EventSystems;

namespace Fenremex.App.QuestionType_Highlight
{
	public class HighlightAnswerItem : MonoBehaviourV2,IParagraphObjectConvertable
	{
		public Text text;
		public Image background;
		public Color incorrectColor;
		public GenericButton genericButton;
		public Animator animBasic;
		public Animator animUnderline;


		[HideInInspector]
		public HighlightAnswerModel model;
		public void  ApplyModel (HighlightAnswerModel model)
		{
			this.model = model;

			background.color = Color.clear;
			text.text = model.model.text;

			genericButton.TouchUp += AnswerPartOnPointerUp;
			genericButton.TouchDown += AnswerPartOnDown;
		}



		public void AnswerPartOnPointerUp ()
		{
			bus.Publish ("cmd://highlight-question/answer/pointer/up",this);
		}

		public void AnswerPartOnDown ()
		{
			bus.Publish ("cmd://highlight-question/answer/pointer/Down",this);
		}

		public void AnswerPartOnClick ()
		{
			bus.Publish ("cmd://highlight-question/answer/pointer/Click",this);
		}

		public void ChangeColor (Color color)
		{
			background.color = color;	
		}


		public IEnumerator CallAttention (Color colorTo)
		{

			animUnderline.enabled = true;
			animUnderline.Play("UnderlineAnimator");
			colorTo = model.is_correct ? colorTo : Color.clear;
			// Timing: the underline plays for 0.8 s and its object is then deactivated; 0.3 s
			// later the colour is set, 1.1 s in total.
			yield return new WaitForSeconds (0.8f);
			ClearUnderlineAnimator ();
			yield return new WaitForSeconds (0.3f);



			ChangeColor (colorTo);
		}

		private void ClearUnderlineAnimator() {
			animUnderline.gameObject.SetActive (false);
		}

		public void ClearColor ()
		{
			ChangeColor (Color.clear);	
		}

		public ParagraphObject ToParagraphObject ()
		{
			return new ParagraphObjectText (this, gameObject, text);
		}
	}
}
