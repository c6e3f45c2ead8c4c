using UnityEngine;

using Fenremex.App.SplashBattle;

namespace Fenremex.Start {

	/// <summary>
	/// The battle status asset that the scene's notification module and the battle prefabs hold:
	/// per status, the opponents list's section title, the tile's icon and the battle pop-up's
	/// texts and command.
	/// </summary>
	public static class BattleStatuses {
		public static readonly BattleItemStatusSet Set = Make();

		private static BattleItemStatusSet Make() {
			BattleItemStatusSet set = ScriptableObject.CreateInstance<BattleItemStatusSet>();
			set.statuses = new[] {
				Status("challenged", "Challenged you", "Accept", "{0} challenged you to a splash battle!", "cmd://splash-battle/challenge-accepted"),
				Status("result_available", "Results", "See the result", "Your battle with {0} is over!", "cmd://splash-battle/completed"),
				Status("challenge", "Challenge", "Challenge", "Challenge {0} to a splash battle!", "cmd://splash-battle/challenge"),
				Status("waiting", "Waiting for your opponent", "Ok", "{0} has not played yet.", "cmd://splash-battle/cancel")
			};
			// Loaded as the asset would be: its lookup is built when it is enabled.
			return Object.Instantiate(set);
		}

		private static BattleItemStatus Status(string name, string listTitle, string buttonText, string explanation, string command) {
			Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
			sprite.name = name;
			return new BattleItemStatus { name = name, list_title = listTitle, sprite = sprite, button_text = buttonText, explanation_text = explanation, action_url = command };
		}
	}
}
