/*
 * Reacts to catapult hits by playing a right or wrong sound and recolouring targets. On a wrong
 * hit, it also puts green arrows on every target whose GetCorrectTarget is non-null.
 * SetDisplayTypeBehaviour must run before a wrong hit, because that path walks the display type's
 * Targets. Spawned arrows are kept in a list so ClearArrows, which runs on every display change,
 * can destroy them.
 */
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using System.Collections.Generic;
using Fenremex.App.AudioItem;
using Fenremex.App.QuestionType_Choice;
using Fenremex.Core.ZeroQ;
using Fenremex.Core;
using System;
using Fenremex.App.SoundControl;
using UnityEngine;

namespace Fenremex.App.Catapult
{
  public class CatapultAnswerController : MonoBehaviourV2
  {
    private ICatapultDisplayType currentDisplayType;    

    public GameObject greenArrowPrefab;
    private GameObject greenArrow;

    public AudioSource correctAudio;
    public AudioSource wrongAudio;

    /// <summary>
    /// RIGHT_ANS_COLOR marks a correct hit and, after a miss, every correct target; WRONG_ANS_COLOR
    /// marks the missed target.
    /// </summary>
    private Color32 RIGHT_ANS_COLOR = new Color32(184, 233, 134, 255);
    private Color32 WRONG_ANS_COLOR = new Color32(243, 112, 112, 255);

    private List<GameObject> greenArrowList;

    public void SetDisplayTypeBehaviour(ICatapultDisplayType displayType)
    {
      // cleanup answers on display change
      ClearArrows();
      currentDisplayType = displayType;      
    }

    /// <summary>
    /// Runs on each target-hit message from the bus.
    /// </summary>
    [ZeroQ.Subscribe("model://catapult/target-hit")]
    public void OnTargetHit(CatapultTarget answerTarget)
    {
      // A null target returns before any sound or colour change.
      if(answerTarget == null)
      {
        return;
      }      

      // The list is created once and kept, so arrows from earlier hits stay reachable for ClearArrows.
      if (greenArrowList == null)
      {
        greenArrowList = new List<GameObject>();
      }

      if (!answerTarget.model.is_correct)
      {
        wrongAudio.Play();

        // Draw the wrong answer visually
        answerTarget.SetColor(WRONG_ANS_COLOR);
        
        // Draw arrows onto correct answers
        foreach(var target in currentDisplayType.Targets)
        {
          // A non-null result marks this target as one to point arrows at.
          var correctGrid = target.GetCorrectTarget();
          
          if (correctGrid != null)
          {
            // Positions and angles are read as pairs, so the angle list must be at least as long
            // as the position list. A board gives two arrows and a can gives one.
            for(int ix = 0; ix < target.greenArrowPosition.Count; ix++)
            {
              SetGreenArrow(target.greenArrowPosition[ix], target.greenArrowEulerAngle[ix], target.greenArrowParentTransform);
              target.SetColor(RIGHT_ANS_COLOR);
            }
          }
        }
      }
      else
      {
        // A correct hit only colours the hit target; no arrows are drawn.
        correctAudio.Play();

        // Draw the correct answer visually
        answerTarget.SetColor(RIGHT_ANS_COLOR);
      }
    }

    // Creates green arrow at specified position
    private void SetGreenArrow(Vector3 position, Vector3 angles, Transform parentTransform)
    {
      // Parenting the arrow to the target makes it move with the target and deactivate with it.
      greenArrow = Instantiate(greenArrowPrefab, position, Quaternion.Euler(angles)) as GameObject;
      greenArrow.transform.SetParent(parentTransform);
      // The greenArrow field holds only the newest arrow; the list holds every arrow.
      greenArrowList.Add(greenArrow);
    }

    // Clear all existing green arrows
    public void ClearArrows()
    {
      if(greenArrowList != null)
      {
        // Destroys every tracked arrow, then empties the list so a later clear does not touch
        // destroyed objects.
        greenArrowList.ForEach(a => Destroy(a));
        greenArrowList.Clear();
      }
      
    }
  }
}
