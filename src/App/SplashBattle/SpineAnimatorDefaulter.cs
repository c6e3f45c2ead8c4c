/*
 * After injection it looks up the Animator on its own GameObject; the branch taken when one exists
 * has an empty body.
 */
using Fenremex.Core.IOC;

using UnityEngine;

namespace Fenremex.App.SplashBattle
{
    public class SpineAnimatorDefaulter : MonoBehaviourV2
    {
        protected override void AfterAwake()
        {
            var animator = gameObject.GetComponent<Animator>();
            if (animator != null)
            {
            }
        }
    }
}
