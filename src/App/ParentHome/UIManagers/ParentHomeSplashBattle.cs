/*
 * Shows or hides the splash battle section from the parent home model's flag, and sets its
 * localized header on enable.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using SimpleJson;
using Fenremex.App.UI;
using Fenremex.Core.i18n;

using Fenremex.App.ParentHome.Models;

namespace Fenremex.App.ParentHome.UIManagers
{
	public class ParentHomeSplashBattle : MonoBehaviourV2 
	{

		[Inject] private Babel babel;

		[InjectComponent("splashBattleHeader")]	private Text splashBattleHeader;

		protected override void OnEnable()
		{
			base.OnEnable ();
			splashBattleHeader.text = babel.GetText("Parent Home Splash Battle Header");
		}

		[Subscribe("model://parent-home/ready")]
		public void ApplyModel(ParentHomeModel model)
		{
			// The header is refreshed in OnEnable, so turning the flag back on re-enables the
			// object and sets the text again.
			gameObject.SetActive(model.splash_battle_enabled);
		}


	}
}
