/*
 * A colour swatch the player taps to choose a highlight colour. ApplyModel paints it and stores
 * its model, a click publishes that model on the bus, and SetSelected toggles the selection
 * marker.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.App.UI.Paragraph;

namespace Fenremex.App.QuestionType_Highlight
{
	public class HighlightPen : MonoBehaviourV2
	{
		public Image background;
		public Image selectionIndicator;
		public PenModel model;
		public LayoutElement layoutElement;




		public void ApplyModel(PenModel model){
			background.color = model.color;
			this.model = model;
		}

		public void WhenClicked(){
			bus.Publish ("cmd://highlight-question/color-swatch-clicked",(object)model);
		}

		public void SetSelected(bool selected){
			selectionIndicator.enabled = selected;
		}
	}
}
