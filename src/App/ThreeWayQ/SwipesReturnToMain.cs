/*
 * Re-enables the MainTimeline animator so that its timeline resumes playing.
 */
using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
public class SwipesReturnToMain : MonoBehaviour
{
  public Animator MainTimeline;

  public void ResumeMainTimeline()
  {
    MainTimeline.enabled = true;
  }
}
}
