using System;
using UnityEngine;

namespace Fenremex.Core.IOC {

	/// <summary>
	/// One startup module: the prefab to instantiate, under a unique name, switched on or off.
	/// </summary>
	[Serializable]
	public class ModuleModel {
		public string name;
		public bool enabled;
		public GameObject prefab;
	}
}
