/*
 * Sets the two points of the LineRenderer once in Awake. If ropePoint1 or ropePoint2 moves later,
 * the line stays where it was drawn.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
	public class CatapultPanelRope : MonoBehaviour
	{
		public Transform ropePoint1;
		public Transform ropePoint2;
		private LineRenderer line;

		void Awake()
		{
			line = gameObject.GetComponent<LineRenderer>();
			line.SetPosition(0, ropePoint1.position);
			line.SetPosition(1, ropePoint2.position);
		}

		// Use this for initialization
		void Start()
		{
		}
	}
}
