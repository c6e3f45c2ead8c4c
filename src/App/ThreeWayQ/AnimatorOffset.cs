/*
 * On state entry, gives the animator's "AnimatorOffset" float a random value from 0 to 1, unless
 * the animator's "UseOverride" bool parameter is true.
 */
using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
    public class AnimatorOffset : StateMachineBehaviour {

        public bool UseOverride;

        public float OffsetOverride;


        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if(!animator.GetBool("UseOverride")) {
                animator.SetFloat("AnimatorOffset", Random.Range(0f, 1f));
            }
        }

    }
}
