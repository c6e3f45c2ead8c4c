/*
 * Sets up the game scene each time it is enabled and tears it down when disabled. On enable it
 * resets the time scale to 1, spawns PrefabInstantiables under ParentInstantiables, and announces
 * that the game scene has loaded. On disable it resets the time scale and destroys that instance.
 */
using Fenremex.Core.IOC;
using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
	public class ThreeWayQManager : MonoBehaviourV2
	{
		public GameObject PrefabInstantiables;
		public Transform ParentInstantiables;

		GameObject instantiableGo;

		protected override void OnEnable()
		{
			base.OnEnable();

			// The time scale is reset because the lose sequence drives it toward zero. Otherwise a
			// replay could start frozen.
			Time.timeScale = 1f;

			instantiableGo = Instantiate(PrefabInstantiables);
			instantiableGo.transform.SetParent(ParentInstantiables);

			this.bus.Publish("cmd://3wayq/onGameSceneLoaded");
		}

		protected override void OnDisable()
		{
			Time.timeScale = 1f;

			Destroy(instantiableGo);

			base.OnDisable();
		}
	}
}
