/*
 * Drives the between-rounds countdown overlay through the message bus. On wake-up it sets the
 * header text and close command and hides the countdown animator. A countdown/start message plays
 * a sound, shows the animator and starts a timer. After countDown seconds the timer hides the
 * animator and publishes countdown/zero, which this same component also receives to play the zero
 * sound.
 */
using System;
using System.Collections;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;
using Fenremex.App.User;
using Fenremex.App.UI;
using UnityEngine;
using UnityEngine.UI;
using Screen = Fenremex.App.UI.Screen;

namespace Fenremex.App.LiveBattle
{
	public class LiveBattle_CountDown : MonoBehaviourV2
	{

		[Inject]
		Babel babel;

		[InjectComponent("headerText")]
		Text headerText;

		[InjectComponent("countDownAnimator")]
		Animator countDownAnimator;

		[InjectComponent("closeButton")]
		CommandButton closeButton;

		/// <summary>
		/// Seconds to wait after start before hiding the animator and publishing zero.
		/// </summary>
		public float countDown;

		override protected void AfterAwake()
		{
			headerText.alignment = TextAnchor.MiddleCenter;
			headerText.text = babel.GetText("Get ready for the next round !");

			closeButton.command = "cmd://live-battle/leave-modal/open";

			countDownAnimator.gameObject.SetActive(false);
		}

		[ZeroQ.Subscribe("cmd://live-battle/countdown/start")]
		public void StartCountdown()
		{
			bus.Publish("cmd://audio-sfx/play", "sfx://live-battle/countdown/start");

			countDownAnimator.gameObject.SetActive(true);
			// Each start message launches its own coroutine, so two starts within countDown
			// seconds publish zero twice.
			StartCoroutine(TransitionAfterCountDownZeroCoroutine());
		}

		IEnumerator TransitionAfterCountDownZeroCoroutine()
		{
			yield return new WaitForSeconds(countDown);
			countDownAnimator.gameObject.SetActive(false);
			bus.Publish("cmd://live-battle/countdown/zero");
		}

		[ZeroQ.Subscribe("cmd://live-battle/countdown/zero")]
		public void OnCountDownZero()
		{
			bus.Publish("cmd://audio-sfx/play", "sfx://live-battle/countdown/zero");
		}
	}
}
