/*
 * Forwards a clip name to the bus's audio effect command, so sounds play through whatever audio
 * subscriber handles it.
 */
using UnityEngine;
using Fenremex.App.User;
using Fenremex.Core.IOC;
using Fenremex.Core.Audio;

namespace Fenremex.App.Mission {
    public class CoinContainerSoundManager : MonoBehaviourV2 {

        public void PlaySoundFX(string clipName) {
            bus.Publish("cmd://audio-sfx/play", clipName);
        }
    }
}
