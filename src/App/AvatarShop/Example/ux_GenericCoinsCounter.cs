/*
 * Test scene that feeds a fixed, already formatted coin string to the generic coin counter once
 * awake.
 */
using Fenremex.App.AvatarShop.AvatarItemComponent;
using Fenremex.Core.IOC;
using UnityEngine;

namespace Fenremex.App.AvatarShop.Example 
{
    public class ux_GenericCoinsCounter : MonoBehaviourV2 
    {
        [InjectComponent("counter")]
        GenericCoinsCounter counter;

        protected override void AfterAwake() {
            counter.ApplyModel("42.000");
        }
    }
}
