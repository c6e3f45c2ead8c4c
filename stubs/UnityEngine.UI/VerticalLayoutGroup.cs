// Stand-in for UnityEngine.UI's VerticalLayoutGroup.
namespace UnityEngine.UI {
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup {
	}
}
