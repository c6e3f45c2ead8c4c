/*
 * Holds the room fields shared by the room-list entries (RoomItemModel) and the live room
 * (RoomModel), both of which the modelizer fills from server JSON.
 */
using Fenremex.Core.Modelize;
using Fenremex.Core.Network;
using UnityEngine;
using Fenremex.Core.IOC;


namespace Fenremex.App.LiveBattle
{
	public class BaseRoomModel
	{
		public string id;
		public string image_url;
		public int players_count;
		public bool may_join;
		public int coins;
		public int current_question_index;
		public int total_questions;
		public string sub_state;
		public int yet_to_answer_players_count;
		public string winner_name;
		public string subject_code;
	}
}
