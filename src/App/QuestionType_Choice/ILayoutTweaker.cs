/*
 * Declares a step that adjusts the layout of a list of answer buttons.
 */
using System.Collections.Generic;

namespace Fenremex.App.QuestionType_Choice
{
    public interface ILayoutTweaker 
    {
        void TweakLayout (List<IChoiceAnswerDelegate> buttons);
    }
}
