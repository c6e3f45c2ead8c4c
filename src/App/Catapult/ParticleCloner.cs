/*
 * Copies this particle system's live particles into targetParticleSystem every frame, in edit mode
 * too, so the target shows the same particles. Start copies the random seed and sizes one buffer
 * to each system's maxParticles.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
    [ExecuteInEditMode]
    public class ParticleCloner : MonoBehaviour
    {
        public ParticleSystem targetParticleSystem;

        private ParticleSystem thisParticleSystem;
        private ParticleSystem.Particle[] allTargetParticles;
        private ParticleSystem.Particle[] allParticles;

        // Use this for initialization
        void Start()
        {
            thisParticleSystem = GetComponent<ParticleSystem>();
            // The target gets this system's random seed.
            targetParticleSystem.randomSeed = thisParticleSystem.randomSeed;

            // Array.Resize on a null array creates a new array of the given length.
            System.Array.Resize(ref allParticles, thisParticleSystem.maxParticles);
            System.Array.Resize(ref allTargetParticles, targetParticleSystem.maxParticles);

            thisParticleSystem.GetParticles(allParticles);
            targetParticleSystem.GetParticles(allTargetParticles);
        }

        // Update is called once per frame
        void LateUpdate()
        {
            // GetParticles returns how many live particles it copied into the buffer.
            int particleCount = thisParticleSystem.GetParticles(allParticles);

            for (int i = 0; i < particleCount; i++)
            {
                ParticleSystem.Particle targetParticle = allParticles[i];
                // Particle is a struct, so this copies the values into the same index of the
                // target buffer.
                allTargetParticles[i] = targetParticle;
            }
            // The count argument makes the target take exactly the first particleCount entries.
            targetParticleSystem.SetParticles(allTargetParticles, particleCount);
        }
    }
}
