using UnityEngine;
using UnityEngine.UI;

using Fenremex.Core.IOC;

namespace Fenremex.Start {

	/// <summary>
	/// Names what the word prefabs of FenremexText hold beside the Text at their root: the
	/// underline Image on a child. Placeholder builds that child from this field; nothing reads it.
	/// </summary>
	public class TextWordLayout : MonoBehaviour {
#pragma warning disable 169
		[InjectComponent("underline")]
		private Image underline;
#pragma warning restore 169
	}
}
