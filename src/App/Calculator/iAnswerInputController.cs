/*
 * Declares what an answer input offers: clearing and focusing fields, reading the typed answer,
 * flagging a wrong answer, and switching input off or back on with an answer.
 */
using UnityEngine;

namespace Fenremex.App.Calculator
{
    public interface iAnswerInputController
    {
        nonTypingInputField inputField { get; set; }

        void ClearAll ();
        void SelectFirst ();
        string GetAnswer ();

        void ShowIncorrectAnswer ();
        void Disable();
        void Enable(string answer);
    }
}
