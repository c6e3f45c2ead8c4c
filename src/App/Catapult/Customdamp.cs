/*
 * Multiplies the rigidbody's linear and angular velocity by fixed factors on every physics step,
 * which damps motion step by step.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
    public class Customdamp : MonoBehaviour
    {
        Vector3 CurrentVel;
        Rigidbody rb;
        public float CustomDamp = 0.5f;
        public float CustomADamp = 0.5f;
        Vector3 CurrentAVel = Vector3.zero;

        // Use this for initialization
        void Start()
        {
            rb = GetComponent<Rigidbody>();
        }

        // Update is called once per frame
        void FixedUpdate()
        {
            // Without a Rigidbody nothing is changed.
            if (rb != null)
            {
                CurrentVel = rb.velocity;
                // With a factor of 0.5, a speed of 4 becomes 2 on the next step and 1 on the step
                // after. A factor of 1 leaves motion unchanged, and values above 1 amplify it.
                rb.velocity = CurrentVel * CustomDamp;

                CurrentAVel = rb.angularVelocity;
                rb.angularVelocity = CurrentAVel * CustomADamp;
            }

        }
    }
}
