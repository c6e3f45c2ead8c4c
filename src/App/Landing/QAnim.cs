/*
 * Turns landing animation messages from the bus into Animator triggers. On the reset message it
 * clears both triggers, so a trigger that is set but not yet consumed doesn't fire later.
 */
namespace Fenremex.App.Landing
{
    using Fenremex.Core.IOC;
    using UnityEngine;
    using Fenremex.Core.ZeroQ;

    public class QAnim : MonoBehaviourV2
    {
        public Animator _animator;

        [Subscribe("anim://landing/eye-dash-out")]
        public void WhenEyeDashOut()
        {
            _animator.SetTrigger("EyeDashOut");
        }

        [Subscribe("anim://landing/eye-fly-in")]
        public void WhenEyeFlyIn()
        {
            _animator.SetTrigger("EyeFlyIn");
        }

        [Subscribe("anim://landing/qanim-reset")]
        public void ResetTriggers()
        {
            _animator.ResetTrigger("EyeDashOut");
            _animator.ResetTrigger("EyeFlyIn");
        }
    }
}
