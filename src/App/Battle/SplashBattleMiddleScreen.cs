/*
 * Sets up a continue button on wake-up, giving it a translated "Continue" label and the
 * battle-continue command.
 */
using Fenremex.Core.IOC;
using Fenremex.App.User;
using Fenremex.App.UI;
using UnityEngine;
using UnityEngine.UI;


namespace Fenremex.App.Battle
{
	public class SplashBattleMiddleScreen : MonoBehaviourV2
	{
		[Inject]
		Fenremex.Core.i18n.Babel babel;

		[InjectComponent("continueButton")]
		ActionButton continueButton;

		override protected void AfterAwake()
		{
			continueButton.ApplyModel(
				new ButtonModel
				{
					text = babel.GetText("Continue"),
					command = "cmd://battle/continue"
				}
			);
		}

	}
}
