/*
 * Injected component whose after-injection step has an empty body.
 */
using Fenremex.Core.IOC;


using UnityEngine;
using UnityEngine.UI;

public class SpineAnimatorDefaulterV2 : Fenremex.Core.IOC.MonoBehaviourV2
{
    protected override void AfterAwake()
    {

	}
}
