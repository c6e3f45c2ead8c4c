using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.i18n;

namespace Fenremex.App.Settings
{
	//simple script for a single text or image label item change.
	public class TextImageLabelManager : MonoBehaviour
	{
		public Text text;
		public Image image;

		/// <summary>
		/// Hides the text and shows the given sprite in its place.
		/// </summary>
		public void ShowImageOnly(Sprite sprite){
			text.enabled = false;
			image.enabled = true;
			image.sprite = sprite;
		}

		public void ShowTextOnly ()
		{
			text.enabled = true;
			image.enabled = false;
		}

	}
	
}
