using UnityEngine;
using UnityEngine.UI;

using Fenremex.App.StudentHome;

namespace Fenremex.Start {

	/// <summary>
	/// Lays out the student home as its prefab does: the featured tiles stand in a horizontal
	/// layout group.
	/// </summary>
	public class StudentHomeLayout : MonoBehaviour {
		void Awake() {
			FeaturedMissionScrollContainer featured = GetComponent<FeaturedMissionScrollContainer>();
			featured.layoutGroup = transform.Find("featuredList").gameObject.AddComponent<HorizontalLayoutGroup>();
		}
	}
}
