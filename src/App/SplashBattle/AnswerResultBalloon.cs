/*
 * Balloon shown after an answer. Its public methods publish the balloon-end and splash commands
 * and set the XP label; ShowSplash publishes the end command before the splash command.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Mission;


namespace Fenremex.App.SplashBattle {
	public class AnswerResultBalloon : MonoBehaviourV2 {
		const float slowDownStep = 0.1f;

		public Animator animator;
		public Text xpText;
		public float toLerpToAnimationSpeed;

		private bool doBulletTime = false;

		private float timer = 0.0f;

		public void EndBaloonAnimation() {
			bus.Publish("cmd://splash-battle/animation/baloon/end");
		}

		public void ShowSplash() {
			bus.Publish("cmd://splash-battle/animation/baloon/end");
			bus.Publish("cmd://splash-battle/splash");
		}

		public void SetXP(int points){
			// A plus sign is prefixed, so 15 shows as "+15".
			xpText.text = "+"+points.ToString();
		}
	}

}
