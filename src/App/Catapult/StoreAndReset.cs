/*
 * Records the world position and rotation at Start. ResetObject restores them and zeroes the
 * rigidbody's velocities, which DemoReset relies on.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
    public class StoreAndReset : MonoBehaviour
    {
        Vector3 origPos;
        Quaternion origRot;

        // Use this for initialization
        void Start()
        {
            // The pose is captured once at Start, so later resets always return to the pose the
            // object had on its first frame.
            origPos = transform.position;
            origRot = transform.rotation;
        }

        public void ResetObject()
        {
            // Velocities are zeroed only when a Rigidbody exists, so a reset object does not carry
            // its old motion away from the restored pose.
            if (gameObject.GetComponent<Rigidbody>())
            {
                gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
                gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            }
            print("trying to reset " + gameObject.name);
            transform.position = origPos;
            transform.rotation = origRot;
        }
    }
}
