/*
 * Turns this object around its local up axis and local left axis while the arrow keys are held.
 * Each turn is camrotspeed degrees per frame and is not scaled by Time.deltaTime, so the turn
 * speed depends on the frame rate.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
	public class CameraControls : MonoBehaviour
	{
		public float camrotspeed = 1;

		void Start()
		{
		}

		// Update is called once per frame
		void Update()
		{
			if (Input.GetKey(KeyCode.LeftArrow))
			{
				gameObject.transform.Rotate(Vector3.up, -camrotspeed);
			}

			if (Input.GetKey(KeyCode.RightArrow))
			{
				gameObject.transform.Rotate(Vector3.up, camrotspeed);
			}

			if (Input.GetKey(KeyCode.UpArrow))
			{
				gameObject.transform.Rotate(Vector3.left, -camrotspeed);
			}

			if (Input.GetKey(KeyCode.DownArrow))
			{
				gameObject.transform.Rotate(Vector3.left, camrotspeed);
			}
		}
	}
}
