/*
 * ActionButton that can show either an image or its text by toggling two child objects.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UI
{
	public class TextImageActionButton : ActionButton {
		public GameObject imageObj;

		private GameObject _textObj;
		public GameObject textObj {
			get {
				if(_textObj == null){
					// Takes the second child as the text object and caches it on first access.
					_textObj = transform.GetChild(1).gameObject;
				}
				return _textObj;
			}
		}

		protected override void AfterAwake () {
			// Points the inherited text field at the first Text found on this object or its
			// children.
			_text = GetComponentInChildren<Text>();
		}

		/// <summary>
		/// Shows the given sprite and hides the text.
		/// </summary>
		public void SetStateActiveImageOnly(Sprite sprite){
			imageObj.SetActive(true);
			imageObj.GetComponent<Image>().sprite = sprite;
			textObj.SetActive(false);
		}

		public void SetStateActiveTextOnly(){
			imageObj.SetActive(false);
			textObj.SetActive(true);
		}
	}
}
