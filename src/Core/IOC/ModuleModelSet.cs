using System.Collections.Generic;
using UnityEngine;

namespace Fenremex.Core.IOC {

	/// <summary>
	/// The startup modules of a launch configuration, in load order.
	/// </summary>
	public class ModuleModelSet : ScriptableObject {
		public List<ModuleModel> dataSet;
	}
}
