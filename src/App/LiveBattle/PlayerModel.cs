/*
 * Holds the pooled per-player data of the live room. Its comparison ranks players by points
 * descending, then by display name ascending. RoomModel relies on that order for binary-search
 * insertion. Release resets the fields for reuse.
 */
using Fenremex.Core.Modelize;
using UnityEngine;
using Fenremex.Core.ObjectPooling;
using System;
using Fenremex.Core.IOC;
using Fenremex.Core.Communicators;

namespace Fenremex.App.LiveBattle
{
	[Modelize("PlayerModel", "id", 20)]
	public class PlayerModel : IPoolableObject, IComparable<PlayerModel>
	{
		public string id;
		public string avatar_url;
		public Sprite avatar_url_sprite;
		public string display_name;
		public int points;
		public int coins;
		public bool is_bot;
		public bool is_first;
		public string state = State.hidden;

		int IComparable<PlayerModel>.CompareTo(PlayerModel obj)
		{
			if (points == obj.points)
			{
				// Equal points fall back to name order, so with both players on 50 points "alpha"
				// sorts before "beta".
				return display_name.CompareTo(obj.display_name);
			}

			// The operands are swapped so that higher points come first: this=80 against obj=50
			// gives 50.CompareTo(80) = -1.
			return obj.points.CompareTo(points);
		}

		public void Release ()
		{
			id = string.Empty;
			avatar_url = string.Empty;
			display_name = string.Empty;
			points = 0;
			coins = 0;
			is_first = false;
			is_bot = false;
			state = State.hidden;
		}
	}
}
