/*
 * Holds the API action used to join a room from the list.
 */
using Fenremex.Core.Network;
using Fenremex.Core.Logic;

namespace Fenremex.App.LiveBattle
{
	public class RoomItemActions
	{
		public ApiAction join;
	}
}
