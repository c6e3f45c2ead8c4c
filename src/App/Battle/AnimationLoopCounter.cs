/*
 * On entering its state, writes a random integer to Clipswitcher, from 1 up to AmountOfClips - 1,
 * since integer Random.Range excludes its maximum.
 */
using UnityEngine;

namespace Fenremex.App.Battle
{
	public class AnimationLoopCounter : StateMachineBehaviour
	{
		public int AmountOfClips;
	    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	    {
			animator.SetInteger("Clipswitcher", Random.Range(1,AmountOfClips));
	    }
	}
}
