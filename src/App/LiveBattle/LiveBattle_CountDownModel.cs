/*
 * A data model for the countdown, carrying the number of questions remaining.
 */
namespace Fenremex.App.LiveBattle
{
	public class LiveBattle_CountDownModel
	{
		public int questions_remaining;
	}
}
