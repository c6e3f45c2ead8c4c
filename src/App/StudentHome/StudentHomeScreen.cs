/*
 * Student home screen that, each time it is enabled, publishes a music switch request from the
 * bossanova clip to the menu clip with a time value of 4.
 */
using Fenremex.Core;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Mission;
using UnityEngine;
using Fenremex.Core.JuicyLib;

namespace Fenremex.App.StudentHome
{
	public class StudentHomeScreen : MonoBehaviourV2 
    {
        [Inject]
        Babel babel;

        [Inject]
        ContentNavigationManager studentHomeManager;

        protected override void OnEnable()
        {
            //switch out the of lobby music
            bus.Publish("cmd://music/switch", new AudioSwitchModel()
            {
                nextClipName = "sfx://music/menu",
                currentClipName = "sfx://music/bossanova",
                time = 4f
            });

        }
	}
}
