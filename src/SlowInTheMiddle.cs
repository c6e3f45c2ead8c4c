using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.App.Mission;


public class SlowInTheMiddle : StateMachineBehaviour {
	public float middlePoint = 0.5f;

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Example: at time 0.5 the speed is 0.01, and at 0.357 or 0.643 it is back to 1, which is
		// also the cap.
		animator.speed = Mathf.Min (Mathf.Abs (middlePoint - stateInfo.normalizedTime)*7+0.01f, 1.0f);
	}
}
