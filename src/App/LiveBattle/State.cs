/*
 * Defines the string values a player's per-question state takes in PlayerModel.state.
 */
namespace Fenremex.App.LiveBattle
{
	public class State
	{
		public const string thinking = "thinking";
		public const string answered_correct = "answered_correct";
		public const string answered_wrong = "answered_wrong";
		public const string hidden = "hidden";
	}
}
