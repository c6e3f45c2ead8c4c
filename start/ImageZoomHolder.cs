using UnityEngine;
using UnityEngine.UI;

using Fenremex.Core.IOC;

namespace Fenremex.Start {

	/// <summary>
	/// The scene's scroll view over the main canvas that a question image moves into while it is
	/// zoomed (QuestionImage), bound as "go://ImageZoomHolder".
	/// </summary>
	[SingletonModule]
	public class ImageZoomHolder : MonoBehaviour {

		void Awake() {
			gameObject.AddComponent<ScrollRect>();
			ObjectGraph.main.RegisterModule(this);
		}

		[Provides(Name = "go://ImageZoomHolder")]
		public RectTransform provideImageZoomHolder() {
			return (RectTransform)transform;
		}
	}
}
