// Stand-in for UnityEngine's StateMachineBehaviour: a script of an animator state. No animation runs, so nothing calls these.
namespace UnityEngine {
	public class StateMachineBehaviour : ScriptableObject {
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		}

		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		}
	}
}
