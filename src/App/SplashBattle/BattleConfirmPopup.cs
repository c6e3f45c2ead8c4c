/*
 * Popup for a battle item. The item's status name is looked up in the status set, which supplies
 * the picture, the localized explanation and button texts, and the button's command. The
 * opponent's display name fills the {0} in the explanation. The item itself is attached to the
 * action button as its source.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.Core;
using Fenremex.App.UI;
using Fenremex.Core.ZeroQ.Extensions;
using Fenremex.Core.i18n;
using UnityEngine.UI;
using System;

namespace Fenremex.App.SplashBattle {
	public class BattleConfirmPopup : MonoBehaviourV2 {
		[InjectComponent("explanation")]
		Text explanation;
		[InjectComponent("actionButton")]
		ActionButton actionButton;
		[InjectComponent("avatar")]
		UserAvatar opponentAvatar;

		public CommandButton closeButton;
		public Image statusImage;

		public BattleItemStatusSet battleItemStatusSet;

		[Inject]
		Babel babel;

		//input when publishing
		[Subscribe("model://current/battle-item")]
		public void ApplyModel(BattleItemModel model) {
			var status = battleItemStatusSet.NameToStatus (model.status);

			opponentAvatar.ApplyModel (model.avatar_url_sprite);

			statusImage.sprite = status.sprite;
			explanation.text = String.Format(babel.GetText (status.explanation_text), model.display_name);
			actionButton.ApplyModel (new ButtonModel {
				text = babel.GetText(status.button_text),
				command = status.action_url,
				source = model,
				audioFX_clipName = "sfx://button/forward"
			});

			// The close button always cancels, whatever the status.
			closeButton.command = "cmd://splash-battle/cancel";
			closeButton.audioClipName = "sfx://button/backward";

		}
	}
}
