/*
 * Animation event target that publishes the EnableThrowing message that BattleEndScreen handles.
 */
using Fenremex.Core.IOC;

namespace Fenremex.App.SplashBattle
{
    public class LosingQAnimatorEvents : MonoBehaviourV2
    {
        public void EnableThrowing()
        {
           bus.Publish("cmd://SplashBattle/EnableThrowing");
        }
    }
}
