/*
 * Keeps this object at the source mesh's world position plus a fixed offset, updated every frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.SplashBattle
{
    public class CameraWarpTextMeshCloneManager : MonoBehaviour
    {
        public GameObject ParentSourceAnimatedMesh;
        public Vector3 Distance;

        private void Update()
        {
            transform.position = ParentSourceAnimatedMesh.transform.position + Distance;
        }
    }
}
