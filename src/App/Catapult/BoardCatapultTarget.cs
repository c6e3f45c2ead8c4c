/*
 * A board-shaped answer target for the catapult scene. It recolours its label and gives the answer
 * controller two arrow spots, one on each side of the board. The position list and the angle list
 * are built fresh on each read, and the controller pairs them by index.
 */
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using System.Collections.Generic;
using Fenremex.App.AudioItem;
using Fenremex.App.QuestionType_Choice;
using Fenremex.Core.ZeroQ;
using Fenremex.Core;
using Fenremex.App.SoundControl;
using UnityEngine.UI;
using UnityEngine;

namespace Fenremex.App.Catapult
{
  public class BoardCatapultTarget : CatapultTarget, ICatapultTarget
  { 

    public MeshRenderer MeshRenderer { get; private set; }
    public BoxCollider BoxCollider { get; private set; }
    public Text Text { get; private set; }

    public List<Vector3> greenArrowPosition 
    {
      get
      {
        var positions = new List<Vector3>();
        // The offsets are turned by the board's rotation, so the points stay 1.7 units either side
        // along the board's own x axis however it is rotated.
        positions.Add(transform.position + transform.rotation * new Vector3(1.7f, 0, 0));
        positions.Add(transform.position + transform.rotation * new Vector3(-1.7f, 0, 0));
        return positions;
      }
    }

    public Transform greenArrowParentTransform 
    {
      get
      {
        return transform;
      }
    }

    public List<Vector3> greenArrowEulerAngle 
    {
      get
      {
        var angles = new List<Vector3>();
        // Entry 0 (z -90) goes with the +1.7 point and entry 1 (z +90) goes with the -1.7 point,
        // matching the position list by index.
        angles.Add(transform.eulerAngles + new Vector3 (0, 0, -90));
        angles.Add(transform.eulerAngles + new Vector3 (0, 0, 90));
        return angles;
      }
    }

    public override void SetColor (Color32 color)
    {
      // Recolours the first Text under the board, which is the same Text that
      // BoardsDisplayTypeController fills with the answer.
      GetComponentInChildren<Text>().color = color;
    }

    /// <summary>
    /// Forwards the interface call to the inherited GetCorrectTarget.
    /// </summary>
    CatapultTarget ICatapultTarget.GetCorrectTarget() 
    {
      return GetCorrectTarget();
    }
  }
}
