/*
 * When an object tagged projectile collides, activates the splash particles and moves them under
 * the projectile's x and z while keeping the splash's own height.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
    public class Puddlesplash : MonoBehaviour
    {
        public GameObject Splashparticles;

        Vector3 Splashlocation;

        void OnCollisionEnter(Collision col)
        {
            if (col.gameObject.tag == "projectile")
            {
                GetComponent<Rigidbody>().detectCollisions = true;
                Splashparticles.SetActive(true);
                // Example: a projectile at (2, 0.1, 5) with the splash at height 0.3 places the
                // splash at (2, 0.3, 5). The splash is never deactivated here, so later hits only
                // move it.
                Splashlocation = new Vector3(col.gameObject.transform.position.x,
                                             Splashparticles.transform.position.y,
                                             col.gameObject.transform.position.z);
                Splashparticles.transform.position = Splashlocation;
            }
        }
    }
}
