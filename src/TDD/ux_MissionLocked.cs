/*
 * Test component that registers itself as a module and, on awake, publishes the mission set in the
 * inspector as the current mission.
 */
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using UnityEngine;

namespace Fenremex.TDD
{


    [SingletonModule()]
    public class ux_MissionLocked : MonoBehaviourV2
    {
		public MissionItemModel mission; 
        protected override void AfterAwake()
        {
            graph.RegisterModule(this);
			bus.Publish ("model://current/mission", mission);
        }
    }
}
