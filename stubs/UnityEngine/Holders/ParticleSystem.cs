// Stand-in for UnityEngine's ParticleSystem: keeps a plain list of particles that Emit adds and Get/SetParticles read and replace; nothing moves or is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class ParticleSystem : Component {
		private readonly List<Particle> particles = new List<Particle>();
		private bool colorOverLifetimeEnabled;
		private MinMaxGradient colorOverLifetimeColor;
		private float shapeRadius = 1f;

		public int maxParticles { get; set; } = 1000;
		public uint randomSeed { get; set; }
		public float time { get; set; }
		public bool isPlaying { get; private set; }

		public int particleCount {
			get { return particles.Count; }
		}

		public ShapeModule shape {
			get { return new ShapeModule(this); }
		}

		public ColorOverLifetimeModule colorOverLifetime {
			get { return new ColorOverLifetimeModule(this); }
		}

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}

		public void Clear() {
			particles.Clear();
		}

		public void Simulate(float t) {
			Simulate(t, true, true);
		}

		/// <summary>
		/// withChildren is ignored and only time changes; Unity's Simulate also advances the
		/// particles and any child systems.
		/// </summary>
		public void Simulate(float t, bool withChildren, bool restart) {
			time = restart ? t : time + t;
		}

		public void Emit(int count) {
			EmitParams emitParams = new EmitParams();
			emitParams.position = transform.position;
			Emit(emitParams, count);
		}

		/// <summary>
		/// Each particle gets only the given position; Unity also fills in velocity, lifetime, size
		/// and colour from the system's modules.
		/// </summary>
		public void Emit(EmitParams emitParams, int count) {
			for (int i = 0; i < count && particles.Count < maxParticles; i++) {
				Particle particle = new Particle();
				particle.position = emitParams.position;
				particles.Add(particle);
			}
		}

		public int GetParticles(Particle[] particles) {
			if (particles == null) return 0;
			int count = Math.Min(particles.Length, this.particles.Count);
			this.particles.CopyTo(0, particles, 0, count);
			return count;
		}

		public void SetParticles(Particle[] particles, int size) {
			this.particles.Clear();
			for (int i = 0; i < size && i < maxParticles; i++) {
				this.particles.Add(particles[i]);
			}
		}

		public struct Particle {
			public Vector3 position { get; set; }
		}

		public struct EmitParams {
			public Vector3 position { get; set; }
		}

		public struct MinMaxGradient {
			public MinMaxGradient(Gradient gradient) {
				this.gradient = gradient;
			}

			public Gradient gradient { get; set; }
		}

		public struct ShapeModule {
			private readonly ParticleSystem system;

			internal ShapeModule(ParticleSystem system) {
				this.system = system;
			}

			public float radius {
				get { return system.shapeRadius; }
				set { system.shapeRadius = value; }
			}
		}

		public struct ColorOverLifetimeModule {
			private readonly ParticleSystem system;

			internal ColorOverLifetimeModule(ParticleSystem system) {
				this.system = system;
			}

			public bool enabled {
				get { return system.colorOverLifetimeEnabled; }
				set { system.colorOverLifetimeEnabled = value; }
			}

			public MinMaxGradient color {
				get { return system.colorOverLifetimeColor; }
				set { system.colorOverLifetimeColor = value; }
			}
		}
	}
}
