/*
 * Each frame, keeps this object at its starting x and y while it follows the target's z.
 */
using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
    public class CoinUIChaseManager : MonoBehaviour {

        public GameObject Target;

        private Vector3 _posStart;
        
	void Start () {
        Debug.Log("_posStart=" + _posStart);
	    // The start position is captured once, so later frames keep the original x and y.
	    _posStart = transform.position;
	}
	
	void Update () {

	    transform.position = Target.transform.position;
	    var v = transform.position;

	    v.Set(_posStart.x, _posStart.y, Target.transform.position.z);
	    transform.position = v;

        Debug.Log("_posStart=" + _posStart);
    }
}

}
