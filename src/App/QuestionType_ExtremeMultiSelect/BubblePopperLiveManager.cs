/*
 * One life indicator. Die plays its Die and Shiver animations only once per Reset. Reset and
 * SwapDepth switch the duck mesh's sorting order between 0 and -2.
 */
using UnityEngine;

namespace Fenremex.App.QuestionType_ExtremeMultiSelect {
  public class BubblePopperLiveManager:MonoBehaviour
  {
    public Animator duck_animator;
    public Animator animator;
    public MeshRenderer duckMesh;
    private bool alive = true;

    public void Reset()
    {
      alive = true;
      duckMesh.sortingOrder = 0;
    }

    public void Die()
    {
      if(alive){
        animator.Play("Die");
        duck_animator.Play("Shiver");
        alive = false;
      }
    }

    public void SwapDepth()
    {
      duckMesh.sortingOrder = -2;
    }
  }
}
