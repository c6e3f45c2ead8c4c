/*
 * Each LateUpdate turns this object so its forward axis points at lookatme, after that frame's
 * Update calls have run.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
    public class Ropehelper : MonoBehaviour
    {
        public GameObject lookatme;

        // Use this for initialization
        void Start()
        {
        }

        void LateUpdate()
        {
            // No up hint is passed, so world up is used for the roll.
            transform.LookAt(lookatme.transform.position);
        }
    }
}
