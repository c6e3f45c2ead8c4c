/*
 * Builds a physics rope from this object's direct children at start and draws it with the
 * LineRenderer every frame. Each child except the last, in sibling order, gets a ConfigurableJoint
 * to the next child's Rigidbody, limited on all three axes to their current gap, plus a capsule
 * collider spanning that gap. LateUpdate copies every child's position into the line and points
 * each segment at the next, which keeps the capsules, built along local z, aligned with the rope.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
    public class DrawPhysicalRope : MonoBehaviour
    {
        Vector3 StartOfLineGlobalAnchor;
        Vector3 EndOfLineGlobalAnchor;
        Vector3 StartofLineLocalAnchor;
        Vector3 EndofLineLocalAnchor;
        float Ropelength;

        Transform[] ropelistT;
        int RopeListCount;
        Vector3 CurrentVel;
        public float CustomDamp = 0.5f;
        public float CustomADamp = 0.5f;

        // Use this for initialization
        void Start()
        {
            // Enumerating a Transform yields its direct children in sibling order, and that order
            // fixes the rope's order.
            ropelistT = new Transform[transform.childCount];
            int i = 0;
            foreach (Transform child in transform)
            {
                ropelistT[i] = child;
                i++;
            }
            RopeListCount = ropelistT.Length;

            // This counter tracks the position in ropelistT during the foreach, since the loop
            // variable is not used.
            int myindex = 0;
            // Set the number of positions in the line renderer to the number ot transforms inserted
            GetComponent<LineRenderer>().SetVertexCount(ropelistT.Length);
            foreach (Transform child in ropelistT)
            {
                // The last child has no successor, so it gets no joint or collider; five children
                // give four segments.
                if (myindex < ropelistT.Length - 1)
                {
                    int j = myindex + 1;

                    // The next child needs a Rigidbody for connectedBody to be set.
                    ConfigurableJoint myJoint = ropelistT[myindex].gameObject.AddComponent<ConfigurableJoint>();
                    myJoint.connectedBody = ropelistT[j].GetComponent<Rigidbody>();


                    myJoint.autoConfigureConnectedAnchor = false;
                    StartOfLineGlobalAnchor = ropelistT[myindex].position;
                    EndOfLineGlobalAnchor = ropelistT[j].position;
                    //anchor relative to own position
                    //connectedAnchor is relative to connected object
                    StartofLineLocalAnchor = ropelistT[myindex].transform.InverseTransformPoint(StartOfLineGlobalAnchor);
                    // With the line above, each anchor is its own object's position in its own
                    // local space, so both are (0,0,0), the pivots.
                    EndofLineLocalAnchor = ropelistT[j].transform.InverseTransformPoint(EndOfLineGlobalAnchor);

                    myJoint.anchor = StartofLineLocalAnchor;
                    myJoint.connectedAnchor = EndofLineLocalAnchor;
                    // All three axes are Limited, so the linear limit caps the distance between
                    // the two pivots.
                    myJoint.xMotion = ConfigurableJointMotion.Limited;
                    myJoint.yMotion = ConfigurableJointMotion.Limited;
                    myJoint.zMotion = ConfigurableJointMotion.Limited;

                    // Example: neighbours 0.5 apart give a limit of 0.5.
                    Ropelength = Vector3.Distance(StartOfLineGlobalAnchor, EndOfLineGlobalAnchor);

                    SoftJointLimit limit = myJoint.linearLimit;
                    limit.limit = Ropelength;

                    myJoint.linearLimit = limit;

                    //Add a capsulecollider to every rope segment
                    var capsulecollider = ropelistT[myindex].gameObject.AddComponent<CapsuleCollider>();
                    // Each segment gets its own random thickness between 0.04 and 0.08.
                    capsulecollider.radius = Random.Range(0.04f, 0.08f);
                    // Direction 2 is the local z axis. For a gap of 0.5, height becomes 0.7 and
                    // center z 0.35, so the capsule runs from z 0 to 0.7 and reaches 0.2 past the
                    // next pivot once LateUpdate points z at it.
                    capsulecollider.height = Ropelength + 0.2f;
                    capsulecollider.direction = 2;
                    capsulecollider.center = new Vector3(0, 0, ((Ropelength + 0.2f) / 2));
                }
                myindex++;
            }
        }


        void LateUpdate()
        {
            for (int i = 0; i < RopeListCount; i++)
            {
                // There is one line vertex per child, matching the vertex count set in Start.
                GetComponent<LineRenderer>().SetPosition(i, ropelistT[i].position);
                if (i < RopeListCount - 1)
                {
                    // LookAt turns the local z axis toward the next child, which is the axis the
                    // capsule was built along.
                    ropelistT[i].transform.LookAt(ropelistT[i + 1].position);
                }
            }
        }
    }
}
