/*
 * Plays the balloon reaction to the home player's answer. It hides the splash and picks one of two
 * throw animations at random, depending on whether the answer is correct or wrong. It shows the
 * splash again when the splash command arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Mission;


namespace Fenremex.App.SplashBattle {
	public class AnswerResultFeedback : MonoBehaviourV2 {
		public AnswerResultBalloon balloon;
		public GameObject splash;

		string[] correctAnimations = { "ThrowCorrect1", "ThrowCorrect2" };
		string[] wrongAnimations = { "ThrowWrong1", "ThrowWrong2" };

		public void ApplyModel(SplashBattleProgressModel progressModel) {
			
			// With no home result, nothing changes.
			if (progressModel.home != null) {
				splash.SetActive (false);

				if (progressModel.home.is_correct) {
					balloon.SetXP (progressModel.home.delta_points);
					balloon.animator.Play(correctAnimations[Random.Range(0, correctAnimations.Length)]);

				} else {
					balloon.animator.Play(wrongAnimations[Random.Range(0, correctAnimations.Length)]);
				}
			}
		}

		[Subscribe("cmd://splash-battle/splash")]
		public void ShowSplash() {
			splash.SetActive (true);
		}
	}
}
