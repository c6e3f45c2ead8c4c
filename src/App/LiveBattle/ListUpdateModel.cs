/*
 * Describes one player's move in the ranked list. Index 0 is the top rank, so a smaller new index
 * means moving up.
 */
namespace Fenremex.App.LiveBattle
{
	public class ListUpdateModel
	{
		public PlayerModel user;
		public int oldPosition;
		public int newPosition;

		public bool IsMovingUp
		{
			get{return newPosition < oldPosition;}
		}
	}
}
