using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.Wordswipe
{
	public class SkipmescriptMonster : StateMachineBehaviour
	{
		[Header("Remember to add INT \"Clipswitcher\" to Animator Parameters")]
		public int AmountOfClips;

		// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
		override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			// Random.Range with ints leaves out the upper bound, so the values run from 1 to
			// AmountOfClips - 1; an AmountOfClips of 1 always gives 1.
			animator.SetInteger("Clipswitcher", Random.Range(1, AmountOfClips));
		}
	}
}
