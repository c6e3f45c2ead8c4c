/*
 * Defines the data for an info popup and the popup that shows it. A model published on the
 * more-info command sets the popup's title, explanation, picture and the command its close button
 * sends.
 */
using Fenremex.App.UI;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.SplashBattle {
	public class MoreInfoModel {
		public string title;
		public string explanation;
		public string closeButtonCommand;
		public Sprite image;

	}
	public class MoreInfoPopup : MonoBehaviourV2 {
		[InjectComponent("explanation")]
		Text explanation;
		[InjectComponent("title")]
		Text title;
		public CommandButton closeButton;

		[Inject]
		Babel babel;

		public Image image;

		[Subscribe("cmd://splash-battle/more-info-model")]
		public void ApplyModel(MoreInfoModel model) {
			title.text = model.title;
			explanation.text = model.explanation;
			closeButton.command = model.closeButtonCommand;
			image.sprite = model.image;
		}
	}
}
