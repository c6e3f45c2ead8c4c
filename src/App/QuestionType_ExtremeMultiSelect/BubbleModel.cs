using UnityEngine;
using Fenremex.App;
using Fenremex.Core.Math;
using Fenremex.Core.IOC;
using SimpleJson;
using Fenremex.App.Arcade;

namespace Fenremex.App.QuestionType_ExtremeMultiSelect
{
  /// <summary>
  /// Counters for one answer option: frequency is the number of bubbles still to be answered, and
  /// active_bubbles the number on screen. OnSpawn adds one, while repooling and answering each
  /// remove one, and answering also lowers frequency.
  /// </summary>
  public class BubbleModel : ContentStateModel
  {
    public int frequency;
    public bool is_correct;
    public int active_bubbles;
    public bool isRoundBubble => !model.hasColorInfo && !model.hasImageInfo;

    public bool is_active
    {
      get
      {
        // Another bubble may spawn while fewer than frequency are active.
        if (frequency > 0 && active_bubbles < frequency)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    public bool IsAllAnswered()
    {
        // Wrong options always count as finished, so only correct ones with bubbles left keep the
        // round going.
        if (frequency == 0 || is_correct == false) { 
            return true;
        }
        return false;
    }

    public void OnSpawn(){
        active_bubbles++;
    }

    public void RepoolBubble(){
        active_bubbles--;
    }

    public void UserAnswered(){
        frequency--;
        active_bubbles--;
    }
  }
}
