/*
 * A can-shaped answer target. Colour changes go to an inspector-set Text, and each arrow list
 * holds one entry, so a correct can gets a single arrow.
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
  public class CanCatapultTarget : CatapultTarget, ICatapultTarget
  {
    private Vector3 originPosition;
    private Vector3 originRotation;

    public Text answerText;

    public Color originTextColor; 

    public override void SetColor(Color32 color)
    { 
      answerText.color = color;
    }

    public List<Vector3> greenArrowPosition 
    {
      get
      {
        var positions = new List<Vector3>();
        // This offset is in world axes and is not turned by the can's rotation, unlike the board's
        // offsets.
        positions.Add(transform.position + new Vector3(-0.1f, 0.8f, 0.3f));
        return positions;
      }
    }

    public List<Vector3> greenArrowEulerAngle
    {
      get
      {
        var angles = new List<Vector3>();
        // Adds -103 degrees about the y axis to the can's own angles.
        angles.Add(transform.eulerAngles + new Vector3(0f, -103f, 0f));
        return angles;
      }
    }

    public Transform greenArrowParentTransform 
    {
      get
      {
        return transform;
      }
    }

    CatapultTarget ICatapultTarget.GetCorrectTarget() 
    {
      return GetCorrectTarget();
    }
  }
}
