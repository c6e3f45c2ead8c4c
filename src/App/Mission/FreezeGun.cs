/*
 * Lets bus commands turn a covering Image into an input blocker. Freeze makes it a raycast target
 * so it catches pointer events, unfreeze releases them, and set-color recolors it.
 */
using UnityEngine;
using UnityEngine.UI;

using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.Mission {
    public class FreezeGun : MonoBehaviourV2 {
        public Image blocker;

        [Subscribe("cmd://freeze-gun/freeze")]
        public void Freeze() {
            blocker.raycastTarget = true;
        }

        [Subscribe("cmd://freeze-gun/unfreeze")]
        public void UnFreeze() {
            blocker.raycastTarget = false;
        }

        [Subscribe("cmd://freeze-gun/set-color")]
        public void SetColor(Color color) {
            blocker.color = color;
        }
    }
}
