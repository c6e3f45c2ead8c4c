using UnityEngine;

using Fenremex.App.Mission;

namespace Fenremex.Start {

	/// <summary>
	/// Marks the category list prefab: the same screen class as the subject list, set in the
	/// inspector to answer the category navigation.
	/// </summary>
	public class CategoryList : MonoBehaviour {
		void Awake() {
			GetComponent<CategoryListScreen>().whoAmI = CategoryListScreen.ListType.Category;
		}
	}
}
