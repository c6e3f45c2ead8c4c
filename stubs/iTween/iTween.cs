// Stand-in for the global class iTween: a shake ends where it started, so ShakePosition leaves the target as it is.
using UnityEngine;

public class iTween : MonoBehaviour {
	public static void ShakePosition(GameObject target, Vector3 amount, float time) {
	}
}
