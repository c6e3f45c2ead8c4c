using UnityEngine;
using UnityEngine.UI;

using Fenremex.App.Mission;

namespace Fenremex.Start {

	/// <summary>
	/// Lays out a mission tile as its prefab does: the progress bar and the status icon each sit
	/// in a frame of their own, which the tile shows or hides, and the label and picture stand in
	/// a vertical layout group.
	/// </summary>
	public class MissionItemLayout : MonoBehaviour {
		void Awake() {
			Holders.Hold(transform, "progressBar", "Frame");
			Holders.Hold(transform, "missionStatusIcon", "Frame");
			MissionItem item = GetComponent<MissionItem>();
			item.layoutGroup = item.layoutGroupRectTransform.gameObject.AddComponent<VerticalLayoutGroup>();
		}
	}
}
