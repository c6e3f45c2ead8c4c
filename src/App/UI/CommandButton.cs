/*
 * Publishes a sound and then a fixed command on each click, both set in the inspector.
 */
using Fenremex.Core;
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI.Scene.Transition.Effect;

namespace Fenremex.App.UI
{
	public class CommandButton : MonoBehaviourV2
	{
		public string command;
        public string audioClipName;

        public void WhenClicked()
        {
            // The sound is published before the command.
            bus.Publish("cmd://audio-sfx/play", audioClipName);
			bus.Publish(command);
		}
	}
}
