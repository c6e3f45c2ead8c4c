/*
 * Plays the state named AnimationDefault on the assigned animator after injection.
 */
using Fenremex.Core.IOC;

using UnityEngine;
using UnityEngine.UI;

public class SpineAnimatorDefaulterV3 : Fenremex.Core.IOC.MonoBehaviourV2
{
    public Animator animator;
    public string AnimationDefault;

    protected override void AfterAwake()
    {
        animator.Play(AnimationDefault);
        // Updating by zero time applies that state's pose now instead of on the next frame.
        animator.Update(0f);
    }  
}
