// Stand-in for UnityEngine.UI's GraphicRaycaster.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class GraphicRaycaster : BaseRaycaster {
	}
}
