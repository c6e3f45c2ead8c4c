/*
 * Battle list entry as received from the backend, reusable from a pool through Release. It has a
 * lazily built click button whose source is the entry itself. Status names map to sprites and
 * texts through BattleItemStatusSet, a ScriptableObject that builds a dictionary keyed by name
 * when it is enabled. The result properties tell whether answer stats exist for the player, the
 * opponent, or both.
 */
using Fenremex.Core.ObjectPooling;
using Fenremex.Core.Modelize;
using System;
using UnityEngine;
using Fenremex.App.UI;
using Fenremex.Core.Network;
using Fenremex.App.Mission;

using System.Collections.Generic;
using System.Linq;

namespace Fenremex.App.SplashBattle
{
	[Serializable]
	[Modelize("BattleItemModel", "user_id", 20)]
	public class BattleItemModel : IPoolableObject
	{
		public string user_id;
		public string avatar_url;
		public string display_name;
		public int xp_level;
		public string description;
		public string status;

		/// <summary>
		/// Not serialized; it is filled at runtime, as the tile tester does from a sprite set.
		/// </summary>
		[NonSerialized]
		public Sprite avatar_url_sprite;
		
		public BattleActions actions;
		public SplashBattlePlayerStats opponent_answer_stats;
		public SplashBattlePlayerStats your_answer_stats;
		public DateTime expires_at;

		
		private ButtonModel _buttonModel;

		public bool is_winner;
		public int correct_count;
		public int points;

		public int your_correct_count;
		public int your_points;
		public string your_avatar_url;

		/// <summary>
		/// Built on first read and cached until Release clears it. The tile click message carries
		/// this model as its source, so the handler knows which entry was clicked.
		/// </summary>
		public ButtonModel buttonModel
		{
			get {
				if (_buttonModel == null) {
					_buttonModel = new ButtonModel() {
						source = this, // Source is the model stored in DataView! When you have a list
						command = "cmd://opponents-list/battle-tile-clicked",
						audioFX_clipName = "sfx://button/forward"
					};
				}

				return _buttonModel;
			}
		}
		/// <summary>
		/// True only when both sides have stats with a results array. BattleResultScreen uses it to
		/// decide whether to replay both players.
		/// </summary>
		public bool IsResultsAvailableForMeAndGhost
        {
			get { return IsResultsAvailableForMe && IsResultsAvailableForGhost; }
        }

        public bool IsResultsAvailableForGhost
        {
            get
			{
                return opponent_answer_stats != null && opponent_answer_stats.results != null;
            }
        }
        public bool IsResultsAvailableForMe
        {
            get
            {
                return your_answer_stats != null && your_answer_stats.results != null;
            }
        }

		/// <summary>
		/// Resets the fields for reuse from the pool. expires_at becomes DateTime.MinValue rather
		/// than a real time.
		/// </summary>
		public void Release()
		{
			user_id = string.Empty;
			avatar_url = string.Empty;
			display_name = string.Empty;
			xp_level = 0;
			description = string.Empty;
			status = string.Empty;
			avatar_url_sprite = null;
			actions = null;
			expires_at = DateTime.MinValue;
			_buttonModel = null;
			is_winner	= false;
			correct_count = 0;
			points = 0;
			your_correct_count = 0;
			your_points = 0;
			your_avatar_url = string.Empty;
			_buttonModel = null;
			opponent_answer_stats = null;
			your_answer_stats = null;
		}
	}

	/// What backend should say to us that we can do!
	public class BattleActions
	{
		public ApiAction challenge;
		public ApiAction accept;
		public ApiAction acknowledge_result;
		public ApiAction play;
	}

	[CreateAssetMenu(fileName = "BattleItemStatus", menuName = "Fenremex/BattleItemStatus", order = 101)]
	public class BattleItemStatusSet : ScriptableObject
	{
		public BattleItemStatus[] statuses;


		// Shadow in memory runtime db, based on the data saved by designers in the ScriptableObject!
		Dictionary<string, BattleItemStatus> _statuses; 


		/// <summary>
		/// ToDictionary throws on duplicate or null names, so each designer entry needs a distinct,
		/// non-null name. With no array, the dictionary stays null and every lookup returns null.
		/// </summary>
		void OnEnable()
		{
			// Converts run-time list into a dictionary db for better performance
			if (statuses != null) {
				_statuses = statuses.ToDictionary(x => {
					return x.name;
				}, x => x);
			}
		}

		public Sprite NameToSprite(string name)
		{
			return _statuses == null ? null : 
				(_statuses.ContainsKey(name) ? _statuses [name].sprite: null);
		}
		public BattleItemStatus NameToStatus(string name)
		{
			return _statuses == null ? null : 
				(_statuses.ContainsKey(name) ? _statuses [name] : null);
		}
	}

	[Serializable]
	public class BattleItemStatus
	{
		public string name;
		public string list_title;
		public Sprite sprite;
		public string button_text;
		public string explanation_text;
		public string action_url;
	}
}
