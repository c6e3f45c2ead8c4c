/*
 * The child's current grade label and id, plus the grades list that the selector indexes by
 * position.
 */
using UnityEngine;

namespace Fenremex.App.ProfileChild
{
	[System.Serializable]
	public class ProfileChildProfileLiteModel
	{
		public string grade;
		public int grade_id;
		public GradeSelectionItemModel[] grades;

	}
}
