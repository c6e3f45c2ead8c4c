/*
 * Holds an icon Image and four state sprites for other code to read; it has no behaviour of its
 * own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UI
{
	public class IconSprites : MonoBehaviour
	{
		public Image buttonIcon;

		public Sprite normal;
		public Sprite highlighted;
		public Sprite pressed;
		public Sprite disabled;
	}
}
