/*
 * Shows choice answers on the cans found under this object. Awake collects the cans and their Text
 * labels in hierarchy order and records each label's starting colour. ApplyModel hides every can,
 * then shows and labels one can per answer and puts each label back to its starting colour.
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
  public class CansDisplayTypeController : MonoBehaviour, ICatapultDisplayType
  {
    public List<Text> canTexts = new List<Text>();
    private List<CanCatapultTarget> _targets;
    private List<Color> _originalTextColors;
    
    private List<ICatapultTarget> _iTargets;
    public List<ICatapultTarget> Targets 
    { 
      get { return _iTargets; }
    }

    public Camera myCamera;

    public Camera GetCamera()
    {
      return myCamera;
    }

    void Awake()
    {
      _targets = GetComponentsInChildren<CanCatapultTarget>().ToList();
      _iTargets = _targets.Cast<ICatapultTarget>().ToList();
      // This overwrites the inspector list. Can i is labelled by Text i, so cans and Texts must
      // come in the same order, and only children active at this point are found.
      canTexts = GetComponentsInChildren<Text>().ToList();
      // This snapshot is taken before any hit recolours a label, so ApplyModel can restore the
      // colours later.
      _originalTextColors = canTexts.Select(t => t.color).ToList();
    }

    public void ApplyModel(ChoiceQuestionModel model)
    {
      HideAllTargets();
      for(var i = 0; i < model.answers.Length; i++)
      {
        var answer = model.answers[i];

        // There must be at least as many cans (and texts) as answers, or the index runs past the
        // lists.
        _targets[i].gameObject.SetActive(true);

        // Set Answer Text
        canTexts[i].text = answer.model.text;
        canTexts[i].color = _originalTextColors[i];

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
