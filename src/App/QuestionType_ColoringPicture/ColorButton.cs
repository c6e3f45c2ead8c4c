/*
 * One swatch in the color palette. A click publishes the button itself on the bus under the
 * color-select command, and the palette calls Select or Unselect to show or hide its border.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;
using Fenremex.Core.Network;
using Fenremex.App.Mission;
using Fenremex.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.QuestionType_ColoringPicture {
	public class ColorButton : MonoBehaviourV2 {
		public Image border;
		public Image colorImg;

		/// <summary>
		/// The swatch's color is read back from its image, so ApplyModel is the only place that
		/// sets it.
		/// </summary>
		public Color color {
			get {
				return colorImg.color;
			}
		}

		protected override void AfterAwake() {
			border.enabled = false;
		}

		public void ApplyModel(Color color) {
			colorImg.color = color;
		}

		public void WhenClicked() {
			// ColorCarouselPanel moves the highlight and ColoringGame takes the color from this
			// same message.
			bus.Publish ("cmd://coloring-picture-question/color-select", this);
		}

		public void Select() {
			border.enabled = true;
		}

		public void Unselect() {
			border.enabled = false;
		}
	}
}
