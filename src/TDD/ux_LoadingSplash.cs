/*
 * Caps the app at 7 frames per second and turns vSync off, since Unity ignores targetFrameRate
 * while vSync is on. It then runs a coroutine that waits out 100000 frames, about four hours at
 * that rate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace Fenremex.TDD
{
    public class ux_LoadingSplash : MonoBehaviour
    {
        void Awake()
        {
            Application.targetFrameRate = 7;
            QualitySettings.vSyncCount = 0;
            StartCoroutine(SimulateHighLoad());
        }

        public IEnumerator SimulateHighLoad()
        {
            for (int i = 0; i < 100000; ++i)
            {
                yield return new WaitForEndOfFrame();
            }
        }
    }
}
