/*
 * Lets bus commands show or hide the levelLaunch object, which starts hidden once this component
 * has woken.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.ThreeWayQ
{
	public class ThreeWayQParentAlwaysActive : MonoBehaviourV2
	{
		public GameObject levelLaunch;

		protected override void AfterAwake()
		{
			levelLaunch.SetActive(false);
		}

		[Subscribe("cmd://3wayq/onActivateSceneParent")]
		public void ActivateScene()
		{
			levelLaunch.SetActive(true);
		}

		[Subscribe("cmd://3wayq/onDeActivateSceneParent")]
		public void DeactivateScene()
		{
			levelLaunch.SetActive(false);
		}
	}
}
