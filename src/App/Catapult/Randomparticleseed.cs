using UnityEngine;

namespace Fenremex.App.Catapult
{
    public class Randomparticleseed : MonoBehaviour
    {
        public uint randomSeed;

        // Use this for initialization
        void Start()
        {
            var thisParticlesystem = GetComponent<ParticleSystem>();

            // Restarts and pre-simulates randomSeed seconds, so each instance begins at a
            // different point.
            thisParticlesystem.Simulate((float)randomSeed, true, true);
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
