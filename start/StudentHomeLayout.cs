using UnityEngine;
using UnityEngine.UI;

using Fenremex.App.StudentHome;
using Fenremex.App.UI;

namespace Fenremex.Start {

	/// <summary>
	/// Lays out the student home as its prefab does: the featured tiles stand in a horizontal
	/// layout group, and the menu button opens the profile.
	/// </summary>
	public class StudentHomeLayout : MonoBehaviour {
		void Awake() {
			FeaturedMissionScrollContainer featured = GetComponent<FeaturedMissionScrollContainer>();
			featured.layoutGroup = transform.Find("featuredList").gameObject.AddComponent<HorizontalLayoutGroup>();

			GameObject menu = new GameObject("menuButton");
			menu.AddComponent<RectTransform>().SetParent(transform, false);
			CommandButton button = menu.AddComponent<CommandButton>();
			button.command = "cmd://navigation/menu";
			button.audioClipName = "sfx://button/forward";
		}
	}
}
