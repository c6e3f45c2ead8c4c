using UnityEngine;

using Fenremex.App.Calculator;

namespace Fenremex.Start {

	/// <summary>
	/// Lays out the calculator's fraction input as its prefab does: the whole-number field stands in
	/// leftWhole, which the input hides when the answer has no whole part.
	/// </summary>
	public class DivisionAnswerInputLayout : MonoBehaviour {
		void Awake() {
			transform.Find("inputField_left").SetParent(GetComponent<DivisionAnswerInputController>().leftWhole.transform, false);
		}
	}
}
