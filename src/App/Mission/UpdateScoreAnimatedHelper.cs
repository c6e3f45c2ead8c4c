/*
 * Animates a label from one score to another by easing a float toward the target each frame in a
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.Mission
{
	public class UpdateScoreAnimatedHelper :MonoBehaviour
	{
		public	Text		TextScore;

		public float		LERPSPEED = 5;

		private int startingScoreValue;
		private int targetScoreValue;
		public void UpdateScore(int oldvalue, int targetvalue)
		{
			 startingScoreValue = oldvalue;
			targetScoreValue = targetvalue;

			StartCoroutine (this.UpdateScoreWorker ());
		}

		protected IEnumerator UpdateScoreWorker()
		{
			float tmpscore = startingScoreValue; 

			while (tmpscore <= targetScoreValue) {

				// Aiming half a point past the target lets the value cross it and end the loop;
				// e.g. a count from 0 to 10 eases toward 10.5, and the last frame shows "+10".
				tmpscore = Mathf.Lerp		(tmpscore, targetScoreValue + .5f, LERPSPEED *Time.deltaTime);

				TextScore.text = "+" + ((int)tmpscore);

				yield return null;
			}

		}
	}
}
