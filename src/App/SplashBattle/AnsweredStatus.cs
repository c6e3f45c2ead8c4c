/*
 * Plays answer feedback on an Animator: Appear for a correct answer, Rong otherwise, and
 * CallAttention for the winner.
 */
using Fenremex.App.UI;
using Fenremex.Core.ZeroQ;
using UnityEngine;

namespace Fenremex.App.SplashBattle
{
    public class AnsweredStatus : MonoBehaviour
    {
        public Animator animator;

        public void Answered(bool is_correct)
        {
            animator.SetTrigger(is_correct ? "Appear" : "Rong");
        }

        public void ShowWinnerAnimation()
        {
            animator.SetTrigger("CallAttention");
        }
    }
}
