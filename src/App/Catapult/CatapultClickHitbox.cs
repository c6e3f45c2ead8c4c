/*
 * Lets the player pull the catapult pouch with the mouse and let go. Pressing freezes the pull
 * animation and starts a drag. Each frame of the drag, Update moves the pouch to the cursor and
 * picks the pull frame from the cursor's height. Releasing snaps the pouch back and plays the
 * shoot clip. SetEnabledMovement gates all three.
 */
using Fenremex.Core;
using Fenremex.Core.IOC;
using UnityEngine;

namespace Fenremex.App.Catapult
{
  public class CatapultClickHitbox : MonoBehaviourV2
  {
    public bool isDrawn;
    private bool isDragging;

    public Animator catapultAnimator;
    public Camera catapultCamera;
    public GameObject pouch;
    public GameObject rJoint, rGoal;
    public GameObject lJoint, lGoal;

    public AudioSource dragBand;

    Vector3 pouchStartPos;
    private float yPosAnimation;
    private bool movementEnabled = true;

    [Fenremex.Core.ZeroQ.Subscribe("cmd://catapult/reposition-catapult/sub-elements")]
    public void ResetCatapultPosition()
    {
      // Also records the pouch's resting position, which OnMouseUp returns the pouch to; this is
      // the only place it is set.
      dragBand = GetComponent<AudioSource>();
      pouchStartPos = pouch.transform.position;

      // Move Sling Band
      rJoint.transform.position = rGoal.transform.position;
      lJoint.transform.position = lGoal.transform.position;
    }

    public void Update()
    {
      // Drag the catapult to the player-specified position
      if(isDragging && movementEnabled)
      {
        // Takes the cursor as a world point at depth 1 in front of the catapult camera.
        var mousePos = catapultCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1.0f));
        pouch.transform.position = new Vector3(mousePos.x, mousePos.y, mousePos.z);

        // Move downwards as player drags up
        yPosAnimation = 1f - catapultCamera.ScreenToViewportPoint(new Vector3 (1f, Input.mousePosition.y, 1.0f)).y;
        catapultAnimator.Play ("3DSlingshot_Pull", 0 , EaseInExpoNormal(yPosAnimation));
      }
    }

    public void SetEnabledMovement(bool isEnabled)
    {
      movementEnabled = isEnabled;
    }

    float EaseInExpoNormal (float t)
    {
      // Computes 2^(10(t-1)): t = 1 gives 1, t = 0.5 gives 1/32, and t = 0 gives about 0.001. So
      // most of the pull plays out near the bottom of the screen.
      return Mathf.Pow(2, 10 * (t/1 - 1));
    }

    void OnMouseDown()
    {
      if(movementEnabled)
      {
        isDrawn = true;
        dragBand.Play();
        isDragging = true;
        catapultAnimator.Play("3DSlingshot_Pull", 0 , 0.9f);
        // Speed 0 freezes the animator, so only Update's Play calls choose the pull frame.
        catapultAnimator.speed = 0;
      }
    }

    void OnMouseUp()
    {
      if(movementEnabled)
      {
        isDragging = false;

        // reset catapult transform to original position
        pouch.transform.position = pouchStartPos;

        // Animate the catapult after the shot is released
        catapultAnimator.Play("3DSlingshot_Shoot");
        // Restores the normal playback speed that OnMouseDown set to zero.
        catapultAnimator.speed = 1f;
      }
    }    
  }  
}
