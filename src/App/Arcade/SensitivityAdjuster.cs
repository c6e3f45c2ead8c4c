/*
 * Scales this object's EventSystem drag threshold with screen density at start.
 */
using UnityEngine;

using UnityEngine.EventSystems;

namespace Fenremex.App.Arcade
{
	public class SensitivityAdjuster : MonoBehaviour
	{

		public int dragTH;
		public int baseTH = 5;
		public int basePPI = 100;

		void Start ()
		{
			// Uses integer math with the multiply first: 5 * 326 / 100 = 16. A dpi of 0 gives 0.
			dragTH = baseTH * (int)Screen.dpi / basePPI;
			EventSystem e = GetComponent<EventSystem> ();
			if (e)
			{
				e.pixelDragThreshold = dragTH;
			}
		}
	}
}
