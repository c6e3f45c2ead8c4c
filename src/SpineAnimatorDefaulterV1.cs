/*
 * Fetches the Animator on its own GameObject after injection; the branch taken when one is found
 * has an empty body.
 */
using Fenremex.Core.IOC;

using UnityEngine;
using UnityEngine.UI;

public class SpineAnimatorDefaulterV1 : Fenremex.Core.IOC.MonoBehaviourV2
{
    protected override void AfterAwake()
    {
        var animator = gameObject.GetComponent<Animator>();
        if (animator != null)
        {
        }
    }  
}
