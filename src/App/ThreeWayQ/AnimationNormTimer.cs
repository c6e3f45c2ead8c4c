using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{ 
    /// <summary>
    /// Copies normalized time into the NormTime parameter on every update.
    /// </summary>
    public class AnimationNormTimer : StateMachineBehaviour {
        override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            //updates the normTime parameter to the normalized time of the current animator
            float norm = animator.GetCurrentAnimatorStateInfo(layerIndex).normalizedTime;
            // Keeps the whole-loop part, so the value goes above 1 on looping states.
            animator.SetFloat("NormTime", norm);
        }
    }
}
