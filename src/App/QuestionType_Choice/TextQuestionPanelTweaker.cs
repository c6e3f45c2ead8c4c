/*
 * Implements the layout tweak for text questions as a no-op, so their answer buttons keep the
 * sizes they already have.
 */
using System.Collections.Generic;
using UnityEngine;
using Fenremex.App.Network;
using Fenremex.TDD;
using Fenremex.App.QuestionType_Choice;

namespace Fenremex.App.QuestionType_Choice
{
	public class TextQuestionPanelTweaker : MonoBehaviour, ILayoutTweaker
	{
		void ILayoutTweaker.TweakLayout (List<IChoiceAnswerDelegate> buttons) {
		}
	}
}
