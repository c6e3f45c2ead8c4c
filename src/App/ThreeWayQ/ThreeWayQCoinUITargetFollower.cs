/*
 * Keeps this object at the offset from the player that it had at Start, along z only. Its x and y
 * stay wherever they are.
 */
using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
	public class ThreeWayQCoinUITargetFollower : MonoBehaviour
	{
		public GameObject Player;

		Vector3 distanceToPlayer;

		void Start()
		{
			distanceToPlayer = Player.transform.position - transform.position;
		}

		void Update()
		{
			// Only z is copied over, so sideways or vertical player movement is not followed.
			var playerPos = Player.transform.position - distanceToPlayer;
			var thisPos = transform.position;
			thisPos.z = playerPos.z;
			transform.position = thisPos;
		}

	}
}
