/*
 * Animator state hook that, on entering a state, advances the CycleOffset float by the current
 * state's normalized time.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Mission;
namespace Fenremex.App.Battle {
	public class BallonhitOnEnter : StateMachineBehaviour {
		float temp;

		override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			// Only the fractional part is kept, so an offset of 0.7 plus a time of 0.5 becomes
			// 0.2.
			temp = (animator.GetFloat ("CycleOffset") 
				+ animator.GetCurrentAnimatorStateInfo (layerIndex).normalizedTime) % 1.0f;
			animator.SetFloat ("CycleOffset", temp);
		}
	}
}
