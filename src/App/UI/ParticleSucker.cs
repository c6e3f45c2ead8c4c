using UnityEngine;

namespace Fenremex.App.UI
{
	/// <summary>
	/// Pulls the live particles of pSys to this object and takes each one out of the system when
	/// it arrives. When a CoinAmountText sits on the same object, every particle that arrives adds
	/// one to it, so the amount counts up as the coins land. The particles are taken to be
	/// simulated in world space.
	/// </summary>
	public class ParticleSucker : MonoBehaviour
	{
		/// <summary>
		/// Seconds a particle takes to come from the emitter to this object.
		/// </summary>
		private const float TRAVEL_TIME = 0.6f;

		public ParticleSystem pSys;

		private ParticleSystem.Particle[] particles;

		private void LateUpdate()
		{
			if (pSys == null) return;

			if (particles == null || particles.Length < pSys.maxParticles)
			{
				particles = new ParticleSystem.Particle[pSys.maxParticles];
			}

			int count = pSys.GetParticles(particles);
			if (count == 0) return;

			Vector3 target = transform.position;
			float step = Vector3.Distance(pSys.transform.position, target) / TRAVEL_TIME * Time.deltaTime;
			CoinAmountText amountText = GetComponent<CoinAmountText>();

			// Arrived particles are left out of the array handed back, which removes them.
			int kept = 0;
			for (int i = 0; i < count; i++)
			{
				Vector3 position = particles[i].position;
				if (Vector3.Distance(position, target) <= step)
				{
					if (amountText != null)
					{
						amountText.IncreaseCoinText();
					}
					continue;
				}
				particles[i].position = Vector3.MoveTowards(position, target, step);
				particles[kept] = particles[i];
				kept++;
			}
			pSys.SetParticles(particles, kept);
		}
	}
}
