using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
	/// <summary>
	/// Keeps a coin on the spot it was placed at, whatever moves it during the frame. The coin
	/// switches it off when it is collected, so it can fly to the coin counter.
	/// </summary>
	public class OverRider : MonoBehaviour
	{
		Vector3 restPosition;

		void Start()
		{
			restPosition = transform.localPosition;
		}

		void LateUpdate()
		{
			transform.localPosition = restPosition;
		}
	}
}
