/*
 * Declares a question field that takes its question text, shows the correct answer after a right
 * or wrong attempt, and can be switched on or off.
 */
using UnityEngine;

namespace Fenremex.App.Calculator
{
    public interface iQuestionFieldController
    {
        void ApplyModel(string question);

        void ShowCorrectAnswer (string correct_answer);
        void ShowIncorrectAnswer (string correct_answer);

        void Enable();
        void Disable();
            
    }
}
