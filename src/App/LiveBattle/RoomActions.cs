/*
 * Groups the API actions for leaving a room and for answering in it.
 */
using Fenremex.Core.Network;

namespace Fenremex.App.LiveBattle
{
	public class RoomActions
	{
		public ApiAction leave;
		public ApiAction answer;
	}

}
