/*
 * Serializable pairing of an avatar's id and URL with its loaded sprite and button model.
 */
using System;
using UnityEngine;
using Fenremex.App.UI;

namespace Fenremex.App.User {

	[Serializable]
	public class UserAvatarModel
	{
		public string avatar_id;
		public string avatar_url;
		public Sprite sprite;
		public ButtonModel buttonModel;
	}
}
