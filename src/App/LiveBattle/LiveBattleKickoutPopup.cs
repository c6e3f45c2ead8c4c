/*
 * Shows the dialog telling the user that their player was removed from the room because they
 * joined a battle on another device. The label is emptied each time the popup is enabled. It is
 * filled when the kickout model message arrives with the user name, which RoomManager publishes
 * right after opening the popup. The exit button only publishes a click command.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.DynamicScreen;
using Fenremex.Core.Logging;
using Fenremex.Core.Communicators;
using Fenremex.Core.i18n;
using Fenremex.App.UI;
using UnityEngine.UI;

namespace Fenremex.App.LiveBattle
{
	public class LiveBattleKickoutPopup : MonoBehaviourV2
	{
		[InjectComponent("btnExit")]
		ActionButton btnExit;

		[InjectComponent("dialogLabel")]
		Text dialogLabel;

		[Inject]
		Babel babel;

		[Inject]
		RoomManager roomManager;

		protected override void AfterAwake ()
		{
			dialogLabel.alignment = TextAnchor.MiddleCenter;
			btnExit.ApplyModel(new ButtonModel{text = babel.GetText("Exit game"), command = "cmd://live-battle/room/kickout/exit/clicked"});
		}

		protected override void OnEnable ()
		{
			base.OnEnable();
			// Clearing on enable keeps an earlier message from showing before the new name
			// arrives.
			dialogLabel.text = string.Empty;
		}

		[Subscribe("model://live-battle/room/kickout/popup")]
		public void OnKickoutPopup(string userName)
		{
			dialogLabel.text = babel.GetText("User {0} just joined a battle on another device. You can only join one battle at the same time.", userName);
		}
	}
}
