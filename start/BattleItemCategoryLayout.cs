using UnityEngine;

using Fenremex.App.SplashBattle;
using Fenremex.Core.IOC.Builder;

namespace Fenremex.Start {

	/// <summary>
	/// Gives the opponents list section's tile list its tile prefab, as the section prefab does:
	/// Placeholder leaves a list builder inside another list builder's item without one.
	/// </summary>
	public class BattleItemCategoryLayout : MonoBehaviour {
		void Awake() {
			transform.Find("BattleItems").GetComponent<ListBuilder>().itemPrefab = Placeholder.Make<BattleItem>();
		}
	}
}
