/*
 * Renders one piece of a fill-in-the-blanks paragraph. A blank (drop target) shows only a coloured
 * background box; a plain text piece shows black text with a black or clear underline. ApplyModel
 * must run before SetReceiving or StopReceiving, because both read the stored model. Those two
 * recolour the box only for blanks, and the other interface methods do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.App.QuestionType_DragnDrop;
using Fenremex.Core.IOC;

namespace Fenremex.App.QuestionType_FillInBlanks
{
	public class FillInBlanksDropItemDelegate : MonoBehaviourV2, IDropItemDelegate
	{
		
		public Image background;
		public Image underline;
		public Text text;
		public LayoutElement layoutElement;

		private DropItemModel _model;

		public Color recieving;
		public Color notRecieving;

		void IDropItemDelegate.ApplyModel (DropItemModel model, int index)
		{
			_model = model;
			this.text.text = model.model.text;
			if (model.drop_target) {
				background.enabled = true;
				text.gameObject.SetActive (false);
				underline.gameObject.SetActive (false);
				background.color = notRecieving;
				// Blanks get zero top and bottom padding from the layout group on this object.
				GetComponent<HorizontalOrVerticalLayoutGroup> ().padding.top = 0;
				GetComponent<HorizontalOrVerticalLayoutGroup> ().padding.bottom = 0;
			} else {
				background.enabled = false;
				background.color = Color.clear;
				text.color = Color.black;

				if (model.isUnderline){
					underline.color = Color.black;
				} else {
					underline.color = Color.clear;
				}
			}
		}


		void IDropItemDelegate.initDroppable ()
		{
		}


		void IDropItemDelegate.virtualDrop ()
		{
		}


		void IDropItemDelegate.onDropTween ()
		{
		}


		void IDropItemDelegate.SetReceiving ()
		{
			if (_model.drop_target) {
				background.color = recieving;
			}
		}

		void IDropItemDelegate.StopReceiving ()
		{
			if (_model.drop_target){
				background.color = notRecieving;
			}
		}
	}
}
