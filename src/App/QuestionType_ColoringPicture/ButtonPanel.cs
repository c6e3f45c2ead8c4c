/*
 * Sets up the clear, hint and next buttons of the coloring screen, giving each one an image and a
 * command. ColoringGame subscribes to those commands. The hint button is shown only for "freedraw"
 * pictures.
 */
using System;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;
using Fenremex.Core.Network;
using Fenremex.App.Mission;
using Fenremex.Core;
using UnityEngine;

namespace Fenremex.App.QuestionType_ColoringPicture {
	public class ButtonPanel : MonoBehaviourV2 {
		public Sprite clearButtonImage;
		public Sprite hintButtonImage;
		public Sprite nextButtonImage;

		public GameObject hintButtonGO;

		[InjectComponent("ClearButton")]
		ActionButtonIcon clearButton;

		[InjectComponent("HintButton")]
		ActionButtonIcon hintButton;

		[InjectComponent("NextButton")]
		ActionButtonIcon nextButton;

		#region API Methods

		public void ApplyModel(ColoringPictureModel model) {
			clearButton.ApplyModel (new ButtonModel {
				image = clearButtonImage,
				command = "cmd://coloring-picture-question/clear-canvas"
			});

			// disable the hint button if not freedraw question
			if (model.display_type.Equals ("freedraw")) {
				hintButtonGO.SetActive (true);
				// ColoringGame handles this command by showing or hiding the stencil of the
				// picture.
				hintButton.ApplyModel (new ButtonModel {
					image = hintButtonImage,
					command = "cmd://coloring-picture-question/show-hide-hint"
				});
			} else {
				hintButtonGO.SetActive (false);
			}
			
			nextButton.ApplyModel (new ButtonModel {
				image = nextButtonImage,
				command = "cmd://coloring-picture-question/next"
			});
		}

		#endregion

	}
}
