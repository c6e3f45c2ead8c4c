/*
 * Copies every live particle of this object's particle system onto a target system in each
 * LateUpdate, in edit mode as well as play mode. Start copies this system's random seed to the
 * target and sizes both buffers. The target therefore shows the same particles as this system each
 * frame.
 */
using UnityEngine;

namespace Fenremex.App.QuestionType_ExtremeMultiSelect{
[ExecuteInEditMode]
public class ParticleCloner : MonoBehaviour 
{
	public ParticleSystem targetParticleSystem;
	
	private ParticleSystem thisParticleSystem;
	
	private ParticleSystem.Particle[] allTargetParticles;
	private ParticleSystem.Particle[] allParticles;

	void Start () 
	{
		thisParticleSystem = GetComponent<ParticleSystem>();

		targetParticleSystem.randomSeed = thisParticleSystem.randomSeed;

		// The arrays start null and are sized to maxParticles before GetParticles is called,
		// so GetParticles and LateUpdate can fill them.
		System.Array.Resize(ref allParticles,thisParticleSystem.maxParticles);
		System.Array.Resize(ref allTargetParticles,targetParticleSystem.maxParticles);

		thisParticleSystem.GetParticles(allParticles);
		targetParticleSystem.GetParticles(allTargetParticles);
	}

	void LateUpdate() 
	{
		// GetParticles returns the number of live particles; only that many are copied and handed
		// to SetParticles, so the target shows exactly this frame's live particles.
		int numberOfAliveParticles = thisParticleSystem.GetParticles (allParticles);
		
		for (int i = 0; i < numberOfAliveParticles; i++)
		{
			var pa = allParticles[i];
			allTargetParticles[i] = pa;
		}

		targetParticleSystem.SetParticles(allTargetParticles, numberOfAliveParticles);
	}
}
}
