/*
 * On entering a state, sets the animator's "CycleOffset" float to the current state's cycle
 * fraction, scaled by the current length over the next state's length.
 */
using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
    public class AnimationBBehaviour : StateMachineBehaviour {

        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            AnimatorStateInfo baseLayerInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);
            float nextTimeLength = baseLayerInfo.length / animator.GetNextAnimatorStateInfo(layerIndex).length;
            // Example: current length 2 and next length 1 give a ratio of 2; a normalizedTime of
            // 1.25 gives 0.25 × 2 = 0.5.
            animator.SetFloat("CycleOffset", (animator.GetCurrentAnimatorStateInfo(layerIndex).normalizedTime % 1) * nextTimeLength);
        }
    }
}
