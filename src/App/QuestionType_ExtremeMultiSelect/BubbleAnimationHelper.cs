/*
 * Exposes the linked Bubble's guarded DestroyBubble on this component's own object.
 */
using UnityEngine;

namespace Fenremex.App.QuestionType_ExtremeMultiSelect
{
  public class BubbleAnimationHelper : MonoBehaviour
  {
    public Bubble bubble;
    public void DestroyBubble()
    {
      bubble.DestroyBubble();
    }
  }
}
