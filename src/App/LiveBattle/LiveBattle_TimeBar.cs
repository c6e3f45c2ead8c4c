/*
 * Runs a live battle time bar that shrinks and fades as time passes, driven by bus messages.
 * ApplyModel sets the totals, the skin colours and the signal names, and the timebar/update
 * message resyncs the remaining time. Update adds frame time in milliseconds, shrinking the bar's
 * right anchor and blending its colour toward white. Two flags, set by next-timeout-counts and
 * cleared by clear-depleted, decide whether the three-second signal and the depleted signal are
 * published. The file also defines the two model shapes and a min-max normalisation helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;
using Fenremex.App.LiveBattle;
using Fenremex.App.UI;
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;

namespace Fenremex.App.LiveBattle
{
	public class LiveBattle_TimeBarUpdateModel
	{
		public float seconds_left;
		public float total_seconds;
	}

	public class LiveBattle_TimeBarModel
	{
		public float seconds_left;
		public float total_seconds;
		public string depletedSignal;
		public string threeSecRemainingSignal;
		public string timeDepletedSignal;
	}
}


namespace Fenremex
{
	public static class MathHelper
	{
		/// <summary>
		/// Maps val to 0 to 1 within min and max and clamps values outside that range; e.g. 5 in 0
		/// to 10 gives 0.5.
		/// </summary>
		public static float MinMaxNormalization(float val, float min, float max)
		{
			return val < min ?
				0.0f : 
				val > max ?
					1.0f :
					(val - min) / Mathf.Abs(max - min);
		}
	}
}

namespace Fenremex.App.LiveBattle
{
	public class LiveBattle_TimeBar : MonoBehaviourV2
	{

		public Image track;
		public Image bar;
		public RectTransform barRect;
		public SkinModel skin;
		static readonly Color COLOR_BAR_DEPLETED = Color.white;

		List<System.Collections.IEnumerator> coroutines;

		float elapsedTime;
		/// <summary>
		/// All times here are in milliseconds; the models supply seconds.
		/// </summary>
		float totalTimeMS;
		float leftTimeMS;
		string threeSecRemSignal, depletedSignal;

		Color COLOR_BAR_START;
		bool shouldReactToNextTimeout = false;
		bool shouldCheckFor3SecRem = false;

		override protected void AfterAwake()
		{
			coroutines = new List<IEnumerator>();
		}

		[ZeroQ.Subscribe("cmd://livebattle/mission-header/timebar/next-timeout-counts")]
		public void OnShowQuestion()
		{
			shouldReactToNextTimeout = true;
			shouldCheckFor3SecRem = true;
		}

		[ZeroQ.Subscribe("cmd://live-battle/header/apply-model")]
		public void ApplyModel(LiveBattle_TimeBarModel model)
		{
			totalTimeMS = model.total_seconds * 1000;
			leftTimeMS = model.seconds_left * 1000;
			// Elapsed time is total minus left; e.g. 30 s total with 12 s left gives 18000 ms.
			elapsedTime = (totalTimeMS - leftTimeMS);

			threeSecRemSignal = model.threeSecRemainingSignal;
			depletedSignal = model.depletedSignal;

			track.color = skin.track;
			bar.color = skin.bar;

			COLOR_BAR_START = skin.bar;

			barRect.anchorMax = new Vector2(1.0f, 1.0f);

		}

		[ZeroQ.Subscribe("cmd://live-battle/timebar/update")]
		public void AdjustClock(JsonObject obj)
		{
			LiveBattle_TimeBarUpdateModel model = SimpleJSON.DeserializeObject<LiveBattle_TimeBarUpdateModel>(obj);

			totalTimeMS = model.total_seconds * 1000;
			leftTimeMS = model.seconds_left * 1000;
			elapsedTime = (totalTimeMS - leftTimeMS);
		}

		[ZeroQ.Subscribe("cmd://livebattle/mission-header/timebar/countdown/clear-depleted")]
		public void ClearDepletedSignal()
		{
			shouldReactToNextTimeout = false;
			shouldCheckFor3SecRem = false;
		}

		void Update()
		{
			// The warning point is 3 s before the end; for rounds shorter than 3 s the next line
			// clears the flag, so the warning never fires.
			var whenToStart3SecRemBlink = totalTimeMS - (1000.0f * 3);
			shouldCheckFor3SecRem = shouldCheckFor3SecRem && (whenToStart3SecRemBlink >= 0);

			if (elapsedTime < totalTimeMS)
			{
				if (shouldCheckFor3SecRem && elapsedTime > whenToStart3SecRemBlink)
				{
					shouldCheckFor3SecRem = false;
					OnThreeSecRemaining();
				}

				// The anchor's x goes from 1 to 0 as time passes; e.g. 18000 of 30000 ms gives
				// 0.4.
				barRect.anchorMax = new Vector2(Mathf.Lerp(1.0f, 0.0f, elapsedTime / totalTimeMS), 1.0f);
				bar.color = Color.Lerp(COLOR_BAR_START, COLOR_BAR_DEPLETED, elapsedTime / totalTimeMS);

				// Elapsed time advances after drawing, so the first frame after a resync shows the
				// received value.
				elapsedTime += Time.deltaTime * 1000;
			}
			else if (shouldReactToNextTimeout)
			{
                // Clearing the flag first means depletedSignal is published only once for each
                // time the flag is set.
                shouldReactToNextTimeout = false;
				bus.Publish(depletedSignal);
			}
		}

		void OnThreeSecRemaining()
		{
			// Nothing is published when no three-second signal name was supplied.
			if (!string.IsNullOrEmpty(threeSecRemSignal))
			{
				bus.Publish(threeSecRemSignal);
			}
		}
	}
}
