/*
 * Shows one choice answer per board. The boards are set in the inspector; ApplyModel hides them
 * all, then shows, labels and assigns an answer to the first N. The interface-typed list built in
 * Awake is what the answer controller walks to find correct boards.
 */
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using System.Collections.Generic;
using Fenremex.App.AudioItem;
using Fenremex.App.QuestionType_Choice;
using Fenremex.Core.ZeroQ;
using Fenremex.Core;
using System.Linq;
using Fenremex.App.SoundControl;
using UnityEngine.UI;
using UnityEngine;

namespace Fenremex.App.Catapult
{
  public class BoardsDisplayTypeController : MonoBehaviour, ICatapultDisplayType
  {
    public List<BoardCatapultTarget> _targets;
    
    private List<ICatapultTarget> _iTargets;
    public List<ICatapultTarget> Targets
    {
      get { return _iTargets; }
    }

    public Camera myCamera;

    void Awake()
    {
      // Targets hands out this list, which has one entry per assigned board, whether the board is
      // hidden or shown.
      _iTargets = _targets.Cast<ICatapultTarget>().ToList();
    }    

    public Camera GetCamera()
    {
      return myCamera;
    }

    public void ApplyModel(ChoiceQuestionModel model)
    {
      HideAllTargets();
      for(var i = 0; i < model.answers.Length; i++)
      {
        // Answers map to boards by index, so there must be at least as many boards as answers.
        // With 3 answers and 4 boards, board 3 stays hidden.
        var board = _targets[i];
        var answer = model.answers[i];

        _targets[i].gameObject.SetActive(true);

        // Set Answer Text
        var text = board.GetComponentInChildren<Text>();
        text.text = answer.model.text;
        // White undoes any right or wrong colour left from an earlier hit.
        text.color = Color.white;

        // Set whether or not it's the correct answer
        _targets[i].SetModel(answer);
      }
    }

    private void HideAllTargets()
    {
      foreach(var obj in _targets)
      {
        obj.gameObject.SetActive(false);
      }
    }
  }
}
