using Fenremex.Core.Modelize;
using Fenremex.Core.Network;

namespace Fenremex.App.LiveBattle
{
	/// <summary>
	/// Player payload of the avatar-ready message.
	/// </summary>
	public class RoomModelLite
	{
		public PlayerModel[] players_json;
	}

}
