/*
 * Restores the position, rotation and CharacterJoint connected anchor to values saved on the first
 * ResetJointToOrigin call. Because the first call saves the current state, that is what later
 * calls restore, not the state at scene start.
 */
using UnityEngine;

namespace Fenremex.App.Catapult {
	public class CatapultJointManager : MonoBehaviour {
		private Vector3 position;
		private Vector3 rotation;
		private Vector3 connectedAnchor;

		private bool isInitialized;


		// Use this for initialization
		void Init () {
			position = transform.position;
			rotation = transform.rotation.eulerAngles;
			connectedAnchor = GetComponent<CharacterJoint>().connectedAnchor;
		}

		public void ResetJointToOrigin()
		{	
			if (!isInitialized)
			{
				isInitialized = true;
				Init();
			}

			transform.position = position;
			transform.eulerAngles = rotation;
			GetComponent<CharacterJoint>().connectedAnchor = connectedAnchor;
		}
	}
}
