/*
 * Makes a second particle system copy this one every frame. Each live particle is copied with its
 * y position set to -6, which gives a flattened copy at one height. The script also runs in the
 * editor, and both systems get the same random seed at start.
 */
using UnityEngine;
namespace Fenremex.App.QuestionType_ExtremeMultiSelect
{
	[ExecuteInEditMode]
    public class ParticleDropshadow : MonoBehaviour
    {
		public ParticleSystem targetParticleSystem;
		private ParticleSystem thisParticleSystem;
		private ParticleSystem.Particle[] allTargetParticles;
		private ParticleSystem.Particle[] allParticles;

		private void Start()
		{
			thisParticleSystem = GetComponent<ParticleSystem>();
			targetParticleSystem.randomSeed = thisParticleSystem.randomSeed;
			thisParticleSystem.GetParticles(allParticles);
			targetParticleSystem.GetParticles(allTargetParticles);
			// The arrays start null; Resize allocates them at each system's maxParticles so
			// GetParticles can fill them.
			System.Array.Resize(ref allParticles, thisParticleSystem.maxParticles);
			System.Array.Resize(ref allTargetParticles, targetParticleSystem.maxParticles);
		}

		private void LateUpdate()
		{
			int currentParticleCount = thisParticleSystem.GetParticles(allParticles);

			for (int i = 0; i < currentParticleCount; ++i)
			{
				ParticleSystem.Particle particle = allParticles[i];
				Vector3 dropShadowPosition = particle.position;
				dropShadowPosition.y = -6;
				particle.position = dropShadowPosition;
				// Particle is a struct, so changing the copy leaves this system alone. The target
				// array needs at least as many slots as this system has live particles.
				ref ParticleSystem.Particle targetParticle = ref allTargetParticles[i];
				targetParticle = particle;
			}

			targetParticleSystem.SetParticles(allTargetParticles, currentParticleCount);
		}
	}
}
