/*
 * Copies its own Text's string into the next Text found below it.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core;
using Fenremex.Core.IOC;

namespace Fenremex.App.UI
{
    public class DropDownItemLabel : MonoBehaviourV2
    {
        public void Set()
        {
            // GetComponentsInChildren returns this object's own Text first, so index 1 is the
            // first Text below it; with fewer than two Text components this throws.
            GetComponentsInChildren<Text>()[1].text = GetComponent<Text>().text;
        }
    }
}
