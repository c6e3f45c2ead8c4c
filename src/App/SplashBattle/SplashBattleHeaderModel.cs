/*
 * Pairs the home and away player models for the splash battle header.
 */
namespace Fenremex.App.SplashBattle
{
	public class SplashBattleHeaderModel
	{
		public PlayerModel home;
		public PlayerModel away;
	}

}
