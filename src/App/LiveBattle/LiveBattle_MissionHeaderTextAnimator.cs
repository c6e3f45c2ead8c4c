/*
 * Animates a Text component by revealing its original string one character per step, with the
 * newest character wrapped in a rich-text size tag. It steps every speed seconds and either shows
 * the full string at the end or loops from the start.
 */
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
	public class LiveBattle_MissionHeaderTextAnimator : MonoBehaviourV2
	{

		Text text;
		int index;
		string origStr;
		bool isRepeat;
		float speed = 0.05f;
		int fontSize = 100;

		public void AnimateText(Text textUI, int fontSize, float speed = 0.09f, bool isRepeat = false)
		{
			text = textUI;
			origStr = textUI.text;
			this.fontSize = fontSize;
			this.speed = speed;
			this.isRepeat = isRepeat;

			index = 0;
			// Calling AnimateText while a chain is running starts a second chain that shares the
			// same index and text fields.
			StartCoroutine(AnimateTextCoroutine());
		}

		private IEnumerator AnimateTextCoroutine()
		{
			// Only characters up to index are shown; e.g. "Go!" at index 1 with fontSize 100
			// becomes "G<size=100>o</size>".
			var str = origStr.Substring(0, index + 1);
			var currChar = origStr.Substring(index, 1);

			// Spaces are shown without a size tag.
			if (currChar != " ")
			{
				if (index + 1 <= str.Length)
				{
					str = str.Insert(index + 1, "</size>"); //end the size tag char after 1 char is checked
				}

				if (index >= 0)
				{
					str = str.Insert(index, "<size=" + fontSize + ">");  //begin the size tag char after 1 char is checked
				}
			}

			text.text = str;
			index++;

			if (index == origStr.Length)
			{
				index = 0;

				if (!isRepeat)
				{
					yield return new WaitForEndOfFrame();
					text.text = origStr; // display complete string
					yield break;
				}
			}
			yield return new WaitForSeconds(speed);
			// Each step starts a fresh coroutine instead of looping, so a repeating animation runs
			// until its coroutines are stopped.
			StartCoroutine(AnimateTextCoroutine()); // repeat
		}
	}
}
