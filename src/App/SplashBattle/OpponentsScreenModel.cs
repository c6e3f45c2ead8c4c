/*
 * Shared model behind the opponents screen. It holds header and avatar-prompt texts looked up
 * through babel on every read, lists of avatars and battle items, and a selected avatar id with a
 * lazy fallback. Clear empties both lists and the selection before the next fetch fills them.
 */
using System.Collections.Generic;
using UnityEngine;

using Fenremex.Core;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;

using Fenremex.App.User;
using Fenremex.App.SplashBattle;
using Fenremex.Core.Logging;

namespace Fenremex.App.SplashBattle
{
	public class OpponentsScreenModel 
	{
		
		Babel babel = null;
		
		public OpponentsScreenModel(Babel babel)
		{
			this.babel = babel;

			avatars = new List<UserAvatarModel>();
			battleItems = new List<BattleItemModel>();
		}
		
		public string header
		{
			get { return babel.GetText ("Splash battle!"); }
		}

		public string chooseAvatar
		{
			get { return babel.GetText("Choose Avatar"); }
		}
		
		public List<UserAvatarModel> avatars { get; private set; } 
		
		public List<BattleItemModel> battleItems { get; private set; } 
	
		private string _selected_avatar_id;
		/// <summary>
		/// A null or empty id is replaced on read by the first avatar's id, or by "no-avatar" when
		/// there are no avatars, and the replacement is stored. Example: after Clear with no
		/// avatars, the first read stores "no-avatar".
		/// </summary>
		public string selected_avatar_id {
			get
			{
				if (string.IsNullOrEmpty (_selected_avatar_id))
				{
					_selected_avatar_id = avatars.Count <= 0 ? "no-avatar" : avatars[0].avatar_id;
				}
				return _selected_avatar_id;
			}
			set
			{
				_selected_avatar_id = value;
			}
		}


		
		public void Clear()
		{
			// Emptied first, so the next read of selected_avatar_id recomputes from the refilled
			// avatars.
			selected_avatar_id = string.Empty;
			avatars.Clear();
			battleItems.Clear();
		}
		
	}
}
