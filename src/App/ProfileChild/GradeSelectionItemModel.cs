/*
 * One selectable grade from the profile response: its label, id and type.
 */
using UnityEngine;

namespace Fenremex.App.ProfileChild
{
	[System.Serializable]
	public class GradeSelectionItemModel 
	{
		public string grade;
		public int id;
		public string type;
	}
}
