using System.Collections;
using UnityEngine;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// Runs the network coroutines on one object of its own, made when first needed and kept
	/// across scene loads.
	/// </summary>
	internal class CoroutineRunner : MonoBehaviour
	{
		private static CoroutineRunner instance;

		public static void Run(IEnumerator routine)
		{
			if (instance == null) {
				GameObject holder = new GameObject("NetworkCoroutines");
				DontDestroyOnLoad(holder);
				instance = holder.AddComponent<CoroutineRunner>();
			}
			instance.StartCoroutine(routine);
		}
	}
}
