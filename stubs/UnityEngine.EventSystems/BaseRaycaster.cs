// Stand-in for UnityEngine.EventSystems' BaseRaycaster: finds what a pointer is over; here nothing raycasts.
namespace UnityEngine.EventSystems {
	public abstract class BaseRaycaster : UIBehaviour {
	}
}
