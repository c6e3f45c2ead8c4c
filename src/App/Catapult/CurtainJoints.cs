/*
 * At start, anchors this object's ConfigurableJoint at the pivots of both bodies and sets its
 * linear limit to their current distance. On each physics step it then turns the object to face
 * the connected body. A connected body must be set on the joint before Start.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
    public class CurtainJoints : MonoBehaviour
    {
        ConfigurableJoint ConfJoint;
        GameObject	ConnectedTo;
        Vector3 MyGlobalAnchor;
        Vector3 OtherGlobalAnchor;
        Vector3 MyLocalAnchor;
        Vector3 OtherLocalAnchor;
        float	Jointlength;

        // Use this for initialization
        void Start () {
            var myJoint = GetComponent<ConfigurableJoint> ();
            ConnectedTo = myJoint.connectedBody.gameObject;
            MyGlobalAnchor = transform.position;
            OtherGlobalAnchor = ConnectedTo.transform.position;
            //anchor relative to own position
            //connectedAnchor is relative to connected object
            MyLocalAnchor = transform.InverseTransformPoint (MyGlobalAnchor);
            // Together with the line above, each position is converted into its own object's local
            // space, so both anchors come out as (0,0,0), which is each pivot.
            OtherLocalAnchor = ConnectedTo.transform.InverseTransformPoint (OtherGlobalAnchor);

            // Example: pivots 1.5 apart give a linear limit of 1.5, which bounds the separation on
            // the joint's Limited axes.
            Jointlength = Vector3.Distance(MyGlobalAnchor, OtherGlobalAnchor);
            // Turned off so that the connectedAnchor set next is kept rather than recomputed by
            // Unity.
            myJoint.autoConfigureConnectedAnchor = false;
            myJoint.anchor = MyLocalAnchor;
            myJoint.connectedAnchor = OtherLocalAnchor;
            // SoftJointLimit is a struct, so the copy is edited and then assigned back to the
            // joint.
            SoftJointLimit limit = myJoint.linearLimit;
            limit.limit = Jointlength;

            myJoint.linearLimit = limit;
        }
        void FixedUpdate()
        {
            // Uses the object's current up as the up hint, so the roll follows the existing
            // orientation.
            transform.LookAt (ConnectedTo.transform.position, transform.up);
        }
    }
}
