/*
 * Sets up the quit-confirmation dialog. After wake it shows the localized prompt and binds the
 * close and resume buttons to one resume command. The leave button gets a leave command and its
 * own skin. The resume command hides the dialog by deactivating its GameObject. This class
 * publishes the leave command through the button but does not subscribe to it.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine.UI;
using Fenremex.Core.Communicators;
using Fenremex.Core.i18n;
using Fenremex.Core.DynamicScreen;
using Fenremex.App.UI;

namespace Fenremex.App.LiveBattle
{
	public class LeaveRoomModal : MonoBehaviourV2
	{
		[InjectComponent("btnResume")]
		ActionButton btnResume;

		[InjectComponent("btnLeave")]
		ActionButton btnLeave;

		[InjectComponent("dialogLabel")]
		Text dialogLabel;

		[InjectComponent("btnClose")]
		CommandButton btnClose;

		[Inject]
		Babel babel;

		[SerializeField]
		SkinModel leaveBtnSkin;

		[Inject]
		RoomManager roomManager;

		protected override void AfterAwake ()
		{
			dialogLabel.alignment = TextAnchor.MiddleCenter;
			dialogLabel.text = babel.GetText("Are you sure you want to quit?");
			// Close and Resume send the same command, so both go through Resume and simply hide
			// the dialog.
			btnClose.command = "cmd://live-battle/leave-room/resume";
			btnResume.ApplyModel(new ButtonModel 
				{
					text = babel.GetText("Resume"),
					command = "cmd://live-battle/leave-room/resume",
				});

			btnLeave.ApplyModel(new ButtonModel
				{
					text = babel.GetText("Leave"),
					command = "cmd://live-battle/leave-room/leave",
					skin = leaveBtnSkin,
				});
		}

		[Subscribe("cmd://live-battle/leave-room/resume")]
		public void Resume ()
		{
			gameObject.SetActive (false);
		}
	}
}
