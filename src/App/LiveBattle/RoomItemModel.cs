/*
 * Describes one pooled room-list entry. It adds the downloaded image sprite and the join action to
 * the shared room fields.
 */
using Fenremex.Core.Modelize;
using Fenremex.Core.Network;
using UnityEngine;
using Fenremex.Core.ObjectPooling;

namespace Fenremex.App.LiveBattle
{
	[Modelize ("RoomItemModel", "id", 20)]
	public class RoomItemModel : BaseRoomModel, IPoolableObject
	{
		public Sprite image_url_sprite;
		public RoomItemActions actions;

		public void Release ()
		{
			id = string.Empty;
			image_url = string.Empty;
			image_url_sprite = null;
			players_count = 0;
			may_join = false;
			coins = 0;
			actions = null;
			current_question_index = 0;
			total_questions = 0;
			sub_state = string.Empty;
			yet_to_answer_players_count = 0;
			winner_name = string.Empty;
		}

		/// <summary>
		/// Compares the sprite's texture name with the current URL, so RoomsListManager downloads
		/// again only when they differ. With no sprite yet, any non-empty URL counts as changed.
		/// </summary>
		public bool IsImageUrlChanged
		{
			get
			{
				if (image_url_sprite == null)
				{
					return !string.IsNullOrEmpty( image_url );
				}

				return image_url_sprite.texture.name != image_url;
			}
		}
	}

}
