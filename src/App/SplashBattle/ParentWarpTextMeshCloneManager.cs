/*
 * Each frame it copies position plus offset, rotation and local scale from the source mesh onto
 * this object. It also moves this object's first child to the source's second child plus the same
 * offset.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.SplashBattle
{
    public class ParentWarpTextMeshCloneManager : MonoBehaviour
    {
        public Vector3 Distance;
        public GameObject ParentSourceAnimatedMesh;

        Transform thisTrans;
        Transform otherTrans;

        RectTransform thisChildRect;
        RectTransform otherChildRect;

        public void Start ()
        {
            thisTrans = transform;
            otherTrans = ParentSourceAnimatedMesh.transform;
            // Needs at least one child here and two on the source; GetChild fails otherwise.
            thisChildRect = transform.GetChild(0).GetComponent<RectTransform>();
            otherChildRect = otherTrans.GetChild(1).GetComponent<RectTransform>();
        }

        // Update is called once per frame
        private void Update()
        {
            thisTrans.position = otherTrans.position + Distance;
            thisTrans.eulerAngles = otherTrans.eulerAngles;
            thisTrans.localScale = otherTrans.localScale;
            thisChildRect.position = otherChildRect.position + Distance;
        }
    }
}
