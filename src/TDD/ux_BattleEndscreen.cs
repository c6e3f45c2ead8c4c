/*
 * Component tester for the battle end screen. For each model it destroys the previous screen and
 * builds a new one. It maps the win and lose avatar names to sprites from the image set, then
 * applies the model.
 */
using UnityEngine;
using Fenremex.Core.i18n;
using UnityEngine.UI;
using Fenremex.Core.IOC.Builder;
using Fenremex.App.Battle;
using Fenremex.App.SplashBattle;

namespace Fenremex.TDD {
	public class ux_BattleEndscreen:  ComponentTester<BattleEndscreenModel> {
		public ScreenBuilder screenBuilder;
		public ImageItemList imagesSet;

		protected override string TestCaseURL { get { return "/splash-battle/endscreen"; } }

		private void ApplyModel(BattleEndscreenModel model) {
			screenBuilder.DestroyScreen ();
			var screen = screenBuilder.Build ().Resolve<BattleEndScreen> ();
			model.winAvatar = imagesSet.NameToSprite (model.win_avatar_url);
			model.loseAvatar = imagesSet.NameToSprite (model.lose_avatar_url);

			screen.ApplyModel (model);
		}
	}
}
