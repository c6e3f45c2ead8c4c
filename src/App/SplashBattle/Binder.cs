/*
 * Lets the LoopDodgeOnstateEnter state behaviour reach the Spine SkeletonAnimator. Awake caches
 * the components, Start hands the behaviour a reference to this Binder, and SetCycleOffset
 * forwards to the skeleton.
 */
using UnityEngine;
using Spine.Unity;

namespace  Fenremex.App.SplashBattle
{
    public class Binder : MonoBehaviour
    {
        SkeletonAnimator qLosingAnimation;
        Animator animator;

        LoopDodgeOnstateEnter exampleSmb;

        private void Awake()
        {
            qLosingAnimation = GetComponent<SkeletonAnimator>();
            animator = GetComponent<Animator>();
        }

        public void SetCycleOffset(int AnimationClipHash, float value)
        {
            qLosingAnimation.SetCycleOffset(AnimationClipHash, value);
        }

        void Start()
        {
            // Start runs after Awake, so the animator is already cached here.
            exampleSmb = animator.GetBehaviour<LoopDodgeOnstateEnter>();
            if (exampleSmb != null)
            {
                exampleSmb.exampleMb = this;
            }
        }
    }
}
