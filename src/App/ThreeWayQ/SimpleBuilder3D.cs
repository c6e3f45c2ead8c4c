/*
 * During AfterAwake, clones the prefab once at each spawner's position and rotation and makes the
 * clone a child of that spawner.
 */
using Fenremex.Core.IOC;
using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
    public class SimpleBuilder3D : MonoBehaviourV2
    {
        public Transform[] spawners;
        public GameObject prefab;

        protected override void AfterAwake()
        {
            foreach (var spawner in spawners)
            {
                GameObject model =
                    Instantiate(prefab, spawner.transform.position, spawner.transform.rotation) as GameObject;
                // By default SetParent keeps the world pose, so the clone stays exactly where it
                // was placed.
                model.transform.SetParent(spawner);
            }
        }
    }
}
