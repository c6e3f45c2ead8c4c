/*
 * Root of the profile response: its actions and the profile with its grades.
 */
using UnityEngine;

namespace Fenremex.App.ProfileChild
{
	[System.Serializable]
	public class  ProfileChildModel
	{
		public ProfileChildActionsLiteModel actions;

		public ProfileChildProfileLiteModel profile;
	}
}
