/*
 * Draws a two-point line from StartofLine to EndofLine every frame, so the line follows both
 * objects as they move.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
    public class DrawRope : MonoBehaviour
    {
        public bool CreateRopeConstraints;
        public GameObject StartofLine;
        public GameObject EndofLine;
        GameObject StartConnectedObject;
        GameObject EndConnectedObject;
        Vector3 StartConnectedObjectGlobalAnchor;
        Vector3 EndConnectedObjectGlobalAnchor;
        Vector3 StartConnectedObjectLocalAnchor;
        Vector3 EndConnectedObjectLocalAnchor;
        float Ropelength;
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

            // The LineRenderer needs at least two positions for indices 0 and 1.
            GetComponent<LineRenderer>().SetPosition(0, StartofLine.transform.position);
            GetComponent<LineRenderer>().SetPosition(1, EndofLine.transform.position);

        }
    }
}
