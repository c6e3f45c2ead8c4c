/*
 * Component tester for the battle confirm popup. It gives each test battle item the Inspector
 * sprite as its avatar and publishes the item on the bus, where the popup's subscription receives
 * it.
 */
using Fenremex.App.SplashBattle;
using Fenremex.App.User;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using SimpleJson;
using Fenremex.Core.i18n;

namespace Fenremex.TDD {
	public class ux_BattleConfirmPopup : ComponentTester<BattleItemModel> {
		
		[InjectComponent("BattleConfirmPopup")]
		BattleConfirmPopup battleConfirmPopup;
		[Inject]
		Babel babel;

		public Sprite sprite;

		protected override string TestCaseURL { get { return "/splash-battle/battle-item"; } }

		/// <summary>
		/// Calls Babel with every explanation and button text the popup may need and discards the
		/// results.
		/// </summary>
		public void StubVoidToGetStringsToBabel() {
			babel.GetText ("Challenge");
			babel.GetText ("Do you want to challenge {0}?");
			babel.GetText ("Accept");
			babel.GetText ("{0} Sent you a challenge!");
			babel.GetText ("Ok");
			babel.GetText ("Waiting for {0}. Please be patient.");
			babel.GetText ("See results");
			babel.GetText ("The Splashbattle against {0} is finished!");
			babel.GetText ("Your turn");
			babel.GetText ("Check result");
			babel.GetText ("Start new battle");
			babel.GetText ("Wait for opponent");

		}

		private void ApplyModel(BattleItemModel model) {
			model.avatar_url_sprite = sprite;
			bus.Publish("model://current/battle-item", model);
		}
	}
}
