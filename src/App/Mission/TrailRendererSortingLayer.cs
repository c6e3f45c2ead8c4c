/*
 * At Start, copies the serialized sorting layer and order, by default "2D Animation" and 2, onto
 * the sibling TrailRenderer.
 */
using UnityEngine;

namespace Fenremex.App.Mission
{
	public class TrailRendererSortingLayer :MonoBehaviour {

		[SerializeField]
		string sortingLayer = "2D Animation";

		[SerializeField]
		int sortingOrder = 2;

		void Start () {
			TrailRenderer renderer = GetComponent<TrailRenderer>();
			renderer.sortingLayerName = sortingLayer;
			renderer.sortingOrder = sortingOrder;
		}
	}
}
