// Stand-in for UnityEngine.UI's HorizontalLayoutGroup.
namespace UnityEngine.UI {
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup {
	}
}
