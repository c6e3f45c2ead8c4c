/*
 * On wake-up, binds the panel's button to the big-live-battle start command with a forward sound,
 * and sets its label to the translated title.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.i18n;
using Fenremex.App.UI;
using Fenremex.App.SplashBattle;
using UnityEngine;
using UnityEngine.UI;


namespace Fenremex.App.LiveBattle
{
	public class BigLiveBattleMissionPanel : MonoBehaviourV2
	{		
		[Inject]
		Babel babel;

		[InjectComponent("text")]
		Text text;

		/// <summary>
		/// A serialized public field rather than an injected one; it must be assigned before
		/// AfterAwake dereferences it.
		/// </summary>
		public CommandButton button;


		override protected void AfterAwake()
		{
			//bind the command
			button.command = "cmd://mission/start-biglivebattle-button-clicked";
			button.audioClipName = "sfx://button/forward";
			text.text = babel.GetText("BIG LIVE BATTLE");
		}

		public void ApplyModel(BattleItemModel model)
		{
		}


	}
}
