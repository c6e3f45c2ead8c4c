/*
 * Turns every descendant of this object to face a camera, rotating about the vertical axis only.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fenremex.App.Catapult
{
  public class CatapultFoliageBillboardController : MonoBehaviour
  {
    private List<Transform> allBillboards;

    private void Init()
    {
      allBillboards = new List<Transform>();
      
      // The result includes the root itself, which the check below leaves out. The list is rebuilt
      // on each SetLookAt, so children added since the last call are covered.
      var allTransforms = transform.GetComponentsInChildren<Transform>();

      foreach(Transform t in allTransforms)
      {
        if(t != transform)
        {
          allBillboards.Add(t);
        }
      }
    }

    public void SetLookAt(Transform activeCamera)
    {
      Init();
      
      foreach(var billboard in allBillboards)
      {
        // Using the billboard's own height keeps it upright. With the camera at (10, 5, 0) and a
        // billboard at (0, 1, 0), the billboard aims at (10, 1, 0).
        billboard.LookAt(new Vector3(activeCamera.position.x, billboard.position.y, activeCamera.position.z), Vector3.up);
      }
    }
  }
}
