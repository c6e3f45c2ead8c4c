/*
 * An animator state behaviour that, on entering its state, logs the normalized time the animator
 * reports for the current state on this layer and adds it into the Synctime float.
 */
using UnityEngine;

namespace Fenremex.App.Battle
{
public class Animation2Behaviour : StateMachineBehaviour {

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Debug.Log("The previous animation exited at: " + animator.GetCurrentAnimatorStateInfo(layerIndex).normalizedTime);
        // The % 1 keeps only the fractional part, so Synctime 0.7 plus 0.5 gives 0.2.
        animator.SetFloat("Synctime", (animator.GetFloat("Synctime") + animator.GetCurrentAnimatorStateInfo(layerIndex).normalizedTime) % 1);
    }
}
}
