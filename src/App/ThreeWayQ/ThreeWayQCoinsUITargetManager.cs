/*
 * MonoBehaviourV2 component whose AfterAwake override does nothing.
 */
using Fenremex.Core.IOC;
using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
	public class ThreeWayQCoinsUITargetManager : MonoBehaviourV2
	{
		protected override void AfterAwake()
		{
		}
	}
}
