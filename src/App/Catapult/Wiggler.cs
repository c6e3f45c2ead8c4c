/*
 * Rocks four objects around their local z axis with a sine wave. Each Update sets their roll to
 * sin(time × frequency) × amplitude degrees while keeping their x and y angles.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
    public class Wiggler : MonoBehaviour
    {
        public float frequency = 10.0f;
        public float amplitude = 1.0f;
        public GameObject wiggle1;
        public GameObject wiggle2;
        public GameObject wiggle3;
        public GameObject wiggle4;

        float time;
        float wigglor;

        // Use this for initialization
        void Start()
        {
            time = 0.0f;
        }

        // Update is called once per frame
        void Update()
        {
            // With frequency 10 the period is 2π/10, about 0.63 s, and amplitude 1 swings the roll
            // between −1° and +1°.
            wigglor = Mathf.Sin(time * frequency) * amplitude;
            wiggle1.transform.localRotation = Quaternion.Euler(wiggle1.transform.localEulerAngles.x, wiggle1.transform.localEulerAngles.y, wigglor);
            wiggle2.transform.localRotation = Quaternion.Euler(wiggle2.transform.localEulerAngles.x, wiggle2.transform.localEulerAngles.y, wigglor);
            wiggle3.transform.localRotation = Quaternion.Euler(wiggle3.transform.localEulerAngles.x, wiggle3.transform.localEulerAngles.y, wigglor);
            wiggle4.transform.localRotation = Quaternion.Euler(wiggle4.transform.localEulerAngles.x, wiggle4.transform.localEulerAngles.y, wigglor);
            // Time advances after use, so the first frame applies a roll of 0.
            time += Time.deltaTime;
        }
    }
}
