/*
 * Holds the singleton state of the room the user is in: server fields filled by the modelizer,
 * plus players kept both in a rank-ordered list and in a dictionary by id. The list and dictionary
 * must change together. TryAddPlayer inserts by binary search using PlayerModel's comparison, and
 * TryDeletePlayer removes from both. Cleanup resets the fields and empties both collections and
 * the modelizer's PlayerModel cache.
 */
using System.Collections.Generic;
using Fenremex.Core.Modelize;
using Fenremex.Core.Network;
using SP = Fenremex.Core.Data.SimplePrefs;
using System;
using Fenremex.Core.ObjectPooling;
using Fenremex.Core.IOC;
using System.Linq;
using Fenremex.Core.Logging;
using Fenremex.Core.Communicators;

namespace Fenremex.App.LiveBattle
{
	[Singleton]
	public class RoomModel : BaseRoomModel
	{
		IModelizer modelizer;

		public string node_id;
		public string mission_url;
		public string current_round_id;

		public float seconds_left;
		public float total_seconds;

		public string current_player_id;
		public int last_shown_question_index;
		public DateTime answer_start_time = DateTime.Now;

		string last_mission_url = string.Empty;

		public List<PlayerModel> players { get; private set; }
		Dictionary<string, PlayerModel> playersDict;

		[Inject]
		public RoomModel (IModelizer modelizer)
		{
			this.modelizer = modelizer;
			players = new List<PlayerModel>();
			playersDict = new Dictionary<string, PlayerModel>();
		}

		public PlayerModel currentPlayer
		{
			// Returns null when the current id is not among the players.
			get{ return playersDict.ContainsKey(current_player_id) ? playersDict[current_player_id] : null;}
		}

		public string lastMissionUrl
		{
			get
			{
				return last_mission_url;
			}
			set
			{
				if (last_mission_url != value)
				{
					last_mission_url = value;
				}
			}
		}

		public bool isDifferentMission
		{
			get
			{
				// Cleanup empties both URLs, so a fresh room reads as the same mission until a
				// mission_url arrives.
				return last_mission_url != mission_url;
			}
		}

		public bool isDifferentQuestion
		{
			get
			{
				return last_shown_question_index != current_question_index;
			}
		}

		public void Cleanup ()
		{
			id = string.Empty;
			node_id = string.Empty;
			mission_url = string.Empty;
			coins = 0;
			current_round_id = string.Empty;
			seconds_left = 0;
			total_seconds = 0;
			current_player_id = string.Empty;
			current_question_index = 0;
			sub_state = string.Empty;
			yet_to_answer_players_count = 0;
			winner_name = string.Empty;
			last_mission_url = string.Empty;

			// The modelizer's player cache is flushed together with the list and dictionary, so
			// later messages build new player objects.
			modelizer.FlushCache<PlayerModel>();
			players.Clear();
			playersDict.Clear();
		}

		public bool TryGetPlayer (string id, out PlayerModel player)
		{
			return playersDict.TryGetValue(id, out player);
		}

		public void SortPlayers ()
		{
			// Orders by points only. OrderByDescending is stable, so equal-point players keep
			// their current order rather than name order.
			players = players.OrderByDescending(p => p.points).ToList();
		}

		public bool TryAddPlayer (PlayerModel player)
		{		
			// Duplicate ids are rejected, which keeps the list and dictionary one-to-one.
			bool playerExists = playersDict.ContainsKey(player.id);
			if (playerExists)
			{
				return false;
			}

			playersDict.Add(player.id, player);

			// BinarySearch needs the list to already be in CompareTo order. A negative result is
			// the complement of the insertion point, so -3 means index 2.
			int indexToBeInserted = players.BinarySearch(player);
			if(indexToBeInserted < 0)
			{
				indexToBeInserted = ~indexToBeInserted;
			}

			players.Insert(indexToBeInserted, player);

			return true;
		}

		public bool TryDeletePlayer (string id)
		{
			bool playerExists = playersDict.ContainsKey(id);
			if (!playerExists)
			{
				return false;
			}

			PlayerModel player = playersDict[id];
			players.Remove(player);
			playersDict.Remove(id);
			return true;
		}
	}
}
