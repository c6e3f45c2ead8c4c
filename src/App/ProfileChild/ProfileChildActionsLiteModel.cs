/*
 * Profile actions from the response; set_profile gives the href that grade changes are posted to.
 */
using UnityEngine;
using Fenremex.Core.Network;

namespace Fenremex.App.ProfileChild
{
	[System.Serializable]
	public class ProfileChildActionsLiteModel
	{
		public ApiAction set_profile;
	}
}
