/*
 * Update prompt screen. ApplyModel writes the localized message and wires an update button, and a
 * skip button unless the update is forced, to bus commands. The update command's handler opens the
 * URL it receives.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.JuicyLib;
using SimpleJson;
using Fenremex.Core.Modelize;
using Fenremex.Core.i18n;
using Fenremex.App.UI;

namespace Fenremex.App.UpdateApp
{
	public class UpdateAppScreen : MonoBehaviourV2
    {
		[InjectComponent("TextMsg")]
		Text _textMsg;

		[InjectComponent("ButtonUpdate")]
		ActionButton _buttonUpdate;

        [InjectComponent("ButtonUpdate")]
        GenericButton _buttonUpdateGenericPart;

        [InjectComponent("ButtonSkip")]
		LabelButton _buttonSkip;

		[Inject]
		Babel babel;

		public void ApplyModel(AppUpdateModel model){
			_textMsg.alignment = TextAnchor.MiddleCenter;
			_textMsg.text = babel.GetText("You need to update the Fenremex App because we made it better.");

            // Both components sit on the same ButtonUpdate object, and each is switched on here.
            _buttonUpdateGenericPart.interactable= true;
            _buttonUpdate.enabled = true;
			_buttonUpdate.ApplyModel (new ButtonModel () {
				command = "cmd://update-screen/update",
				source = model.store_url,
				text = babel.GetText("Update")
			});

			// A forced update hides the skip button and leaves its model unset.
			_buttonSkip.gameObject.SetActive (!model.need_force_update);
			if (!model.need_force_update) {
				_buttonSkip.ApplyModel (new ButtonModel () {
					command = "cmd://update-screen/skip-update",
					text = babel.GetText("Not now, thanks!")
				});
			}
        }

        [Subscribe("cmd://update-screen/update")]
		public void OnClickUpdate(string store_url){
            // Opens whatever URL string arrives with the update topic through Application.OpenURL.
            Application.OpenURL(store_url);
        }
	}
}
