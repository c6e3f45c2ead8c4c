/*
 * Player data for the splash battle header, built from either a user or a battle item; both
 * constructors copy the name and avatar and set xp to empty.
 */
using System;
using UnityEngine;
using Fenremex.App.User;
using Fenremex.App.Mission;

namespace Fenremex.App.SplashBattle
{

	public class PlayerModel
	{
		public string   name;
		public string	xp;
		public string   avatar_url;
		public Sprite	avatar_url_sprite;

		public SplashBattleProgressModel.Progress progress;

		public PlayerModel(BaseUser user)
		{
			name = user.display_name;
			xp = string.Empty;
			avatar_url = user.avatar_url;
			avatar_url_sprite = user.avatar_url_sprite;
		}

		public PlayerModel(BattleItemModel bim)
		{
			name = bim.display_name;
			xp = string.Empty;
			avatar_url = bim.avatar_url;
			avatar_url_sprite = bim.avatar_url_sprite;
		}

		/// <summary>
		/// Leaves every field at its default value.
		/// </summary>
		public PlayerModel()
		{
		}

	}
}
