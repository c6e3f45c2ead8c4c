/*
 * Parameters for a set-profile call, holding one integer grade.
 */
using UnityEngine;

namespace Fenremex.App.ProfileChild
{
	[System.Serializable]
	public class ProfileChildSetProfileParamsLiteModel 
	{
		public int grade;
	}
}
