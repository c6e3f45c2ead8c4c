using System;
using System.Collections.Generic;
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.ThreeWayQ
{
	/// <summary>
	/// Plays the runner's sound effects. Each effect is an AudioSource on a child named after its
	/// SfxType (for example "SfxCoinPickup"); an effect without such a child stays silent.
	/// </summary>
	public class ThreeWayQSfxManager : MonoBehaviourV2
	{
		/// <summary>
		/// Seconds the level-end cross-fade takes, counted in unscaled time because a lost level
		/// slows time down to zero.
		/// </summary>
		const float CROSS_FADE_TIME = 1f;

		Dictionary<SfxType, AudioSource> sourcesByType = new Dictionary<SfxType, AudioSource>();

		List<AudioSource> sources = new List<AudioSource>();

		AudioSource fadingOut;

		AudioSource fadingIn;

		float fadeOutVolume;

		float fadeInVolume;

		float fadeElapsed;

		bool isCrossFading;

		protected override void AfterAwake()
		{
			foreach (AudioSource source in GetComponentsInChildren<AudioSource>())
			{
				sources.Add(source);

				SfxType type;
				if (Enum.TryParse(source.gameObject.name, out type))
				{
					sourcesByType[type] = source;
				}
			}

			// The time scaler eases the pitch of these sources; a new manager comes with each
			// new level.
			bus.Publish("cmd://3wayq/SfxManager/Setter", this);
		}

		public List<AudioSource> GetAudioSources()
		{
			return sources;
		}

		[Subscribe("cmd://3wayq/sfx-play")]
		public void PlaySfx(SfxType type)
		{
			AudioSource source;
			if (!sourcesByType.TryGetValue(type, out source))
			{
				logger.Debug("No audio source for {0}", type);
				return;
			}
			source.Play();
		}

		/// <summary>
		/// Fades the main theme out while the level-end sound fades in. The win sound loops
		/// until the screen goes; with playOnce the sound (the lose one) plays a single time.
		/// </summary>
		public void CrossFadeToSfxLevelEnd(SfxType type, bool playOnce)
		{
			sourcesByType.TryGetValue(SfxType.SfxMainTheme, out fadingOut);
			sourcesByType.TryGetValue(type, out fadingIn);

			if (fadingOut != null)
			{
				fadeOutVolume = fadingOut.volume;
			}

			if (fadingIn != null)
			{
				fadeInVolume = fadingIn.volume;
				fadingIn.loop = !playOnce;
				fadingIn.volume = 0f;
				fadingIn.Play();
			}

			fadeElapsed = 0f;
			isCrossFading = true;
		}

		void Update()
		{
			if (!isCrossFading) return;

			fadeElapsed += Time.unscaledDeltaTime;
			float t = Mathf.Clamp01(fadeElapsed / CROSS_FADE_TIME);

			if (fadingOut != null)
			{
				fadingOut.volume = (1f - t) * fadeOutVolume;
			}
			if (fadingIn != null)
			{
				fadingIn.volume = t * fadeInVolume;
			}

			if (t >= 1f)
			{
				isCrossFading = false;
				if (fadingOut != null)
				{
					fadingOut.Stop();
					// Put back so the theme plays at its own level if the source is played again.
					fadingOut.volume = fadeOutVolume;
				}
			}
		}
	}
}
