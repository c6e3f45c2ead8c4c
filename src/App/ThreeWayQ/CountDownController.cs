/*
 * Shows the countdown text and publishes sound commands on the bus. A tick sound is sent when the
 * object is enabled and on every SetTextField call. When the value is "1", a coroutine waits one
 * second and then sends the go sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using UnityEngine.Networking;

namespace Fenremex.App.ThreeWayQ
{
    public class CountDownController : MonoBehaviourV2
    {
        private Text _text;

        protected override void AfterAwake()
        {
            // Takes the first Text on this object or its children, and SetTextField writes to it.
            _text = GetComponentInChildren<Text>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            bus.Publish("cmd://3wayq/sfx-play", SfxType.SfxCountDown);
        }

        public void SetTextField(string value)
        {
            _text.text = value;
            bus.Publish("cmd://3wayq/sfx-play", SfxType.SfxCountDown);

            // This is an exact string match, so only "1" schedules the go sound.
            if (value == "1")
            {
                StartCoroutine(PlayCountDownGo());
            }           
        }

        IEnumerator PlayCountDownGo()
        {
            yield return new WaitForSeconds(1);
            bus.Publish("cmd://3wayq/sfx-play", SfxType.SfxCountDownGo);
        }
    }
}
