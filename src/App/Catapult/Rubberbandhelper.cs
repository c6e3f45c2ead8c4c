/*
 * Each LateUpdate aims this object at lookatme using its own up as the hint, removes its local
 * roll, and scales its rigidbody's velocity by CustomDamp.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
    public class Rubberbandhelper : MonoBehaviour
    {
        public GameObject lookatme;
        Quaternion tempQuaternion;
        Vector3 CurrentVel;
        Rigidbody rb;
        public float CustomDamp = 1.0f;


        // Use this for initialization
        void Start()
        {
            rb = GetComponent<Rigidbody>();
        }


        // Update is called once per frame
        void Update()
        {

        }

        void LateUpdate()
        {
            transform.LookAt(lookatme.transform.position, transform.up);

            // Keeps the local x and y Euler angles and sets z to 0, so any roll introduced by
            // LookAt is dropped.
            transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, 0);

            if (rb != null)
            {
                CurrentVel = rb.velocity;
                // The default of 1.0 leaves velocity unchanged, while 0.9 removes 10% each
                // rendered frame, so the effect depends on frame rate.
                rb.velocity = CurrentVel * CustomDamp;
            }
        }
    }
}
