/*
 * Holds a pooled record of one player's result after a question. Init_Ctor fills it from a socket
 * JSON object, and Release resets it after RoomManager has copied it into the player.
 */
using Fenremex.Core.ObjectPooling;
using Fenremex.Core.IOC;
using Fenremex.Core.Communicators;
using SimpleJson;
using Fenremex.Core.Logging;
using System;

namespace Fenremex.App.LiveBattle
{
	public class PlayerUpdateModel : IPoolableObject
	{
		public string id;
		public bool answered_correct;
		public bool is_first;
		public int points;
		public int delta_points;
		public int bonus_points;
		public int delta_coins;

		public void Init_Ctor(JsonObject model)
		{
			// The string and bool fields use direct casts, which need exactly that JSON type. The
			// numbers go through Convert.ToInt32, which accepts whichever numeric type the parser
			// produced.
			id = (string)model["id"];
			answered_correct = (bool)model["is_correct"];
			delta_coins = Convert.ToInt32(model["delta_coins"]);
			delta_points = Convert.ToInt32(model["delta_points"]);
			bonus_points = Convert.ToInt32(model["bonus_points"]);
			points = Convert.ToInt32(model["points"]);
			is_first = (bool)model["is_first"];
		}

		public void Release()
		{
			id = string.Empty;
			answered_correct = false;
			delta_points = 0;
			delta_coins = 0;
			is_first = false;
		}
	}
}
