/*
 * On entering its state, it passes the animator's CycleOffset float and the hash code of the name
 * LoopDodge to a Binder. When no Binder was assigned, it finds one on the active QLosing object.
 */
using UnityEngine;

namespace  Fenremex.App.SplashBattle
{
    public class LoopDodgeOnstateEnter : StateMachineBehaviour
    {
        public Binder exampleMb;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (exampleMb == null)
            {
                exampleMb = GameObject.Find("QLosing").GetComponent<Binder>();
            }

            exampleMb.SetCycleOffset("LoopDodge".GetHashCode(), animator.GetFloat("CycleOffset"));
        }
    }
}
