/*
 * Makes every answer button in an image question use the same font size. After the frame's layout
 * has run, it reads each button's font size and sets all of them to the smallest one.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Fenremex.App.Network;
using Fenremex.TDD;
using Fenremex.App.QuestionType_Choice;

namespace Fenremex.App.QuestionType_Choice
{
	public class ImageQuestionPanelTweaker : MonoBehaviour, ILayoutTweaker
	{
		void ILayoutTweaker.TweakLayout (List<IChoiceAnswerDelegate> buttons) {
			StartCoroutine (TweakLayoutCoroutine(buttons));
		}

		private IEnumerator TweakLayoutCoroutine(List<IChoiceAnswerDelegate> buttons){
			yield return new WaitForEndOfFrame ();

			// get the smallest
			int minimum = buttons.Min(x => x.GetFontSize());
			foreach (var button in buttons) {
				button.SetFontSize (minimum);
			}
		}
	}
}
